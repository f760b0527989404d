/*
 * Groups min–max ranges, each with an options mask, for temperature, pressure, sound speed and
 * result. Every field stays null until it is assigned.
 */
namespace LordeNo.MediaLibraries
{
    internal class ConcentrationMinMaxBoundRec
    {
        public uint    Options;
        public double  Min, Max;
    }

    internal class ValidBounds
    {
        public ConcentrationMinMaxBoundRec   Temp;
        public ConcentrationMinMaxBoundRec   Pressure;
        public ConcentrationMinMaxBoundRec   SoundSpeed;
        public ConcentrationMinMaxBoundRec   Result;
    }
}
