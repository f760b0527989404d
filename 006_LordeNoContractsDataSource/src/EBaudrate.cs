/*
 * Serial baud rates as ordinal codes, not rates: Baudrate9600 is 8, while 600 and 921600 sit at 17
 * and 18, out of speed order.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EBaudrate
  {
    Default = 0,
    Baudrate50 = 1,
    Baudrate110 = 2,
    Baudrate150 = 3,
    Baudrate300 = 4,
    Baudrate1200 = 5,
    Baudrate2400 = 6,
    Baudrate4800 = 7,
    Baudrate9600 = 8,
    Baudrate19200 = 9,
    Baudrate38400 = 10,
    Baudrate57600 = 11,
    Baudrate76800 = 12,
    Baudrate115200 = 13,
    Baudrate230400 = 14,
    Baudrate460800 = 15,
    Baudrate500000 = 16,
    // Rates the setup code offers that have no member above.
    Baudrate600 = 17,
    Baudrate921600 = 18,
  }
}
