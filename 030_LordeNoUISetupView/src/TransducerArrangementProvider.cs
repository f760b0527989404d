/*
 * Turns an ultrasonic measurement point's transducers into a displayable arrangement. It first
 * checks the parity of each transducer's sound path number to decide between a reflection layout
 * and a diagonal layout. It then picks the image and description by transducer count. Only counts
 * of 1, 2 and 4 are recognized. Any other count returns the unknown image with IsUnknown set.
 * Transducers with mixed parity return UnknownArrangement.
 */
#region

using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.UI.Common.Helper;

#endregion

namespace LordeNo.UI.SetupView
{
    public class TransducerArrangementProvider
    {
        private static System.Windows.Media.ImageSource CreateImageSource(System.Drawing.Bitmap bitmap)
        {
            // Passes a System.Drawing bitmap resource to the shared helper, which returns a WPF
            // ImageSource.
            return ImageAndGraphixx.CreateImageSource(bitmap);
        }

        public TransducerArrangement GetTransducerArrangement(ILogicUltraSonicMeasurementPoint measurementPoint)
        {
            // The transducer sequence is enumerated twice: once here to count it, and once in the
            // layout check.
            var transducerCount = measurementPoint.PipeAndTransducers.Transducers.Count();
            bool allReflex, allDiagonal;
            GetLayoutReflexOrDiagonal(measurementPoint.PipeAndTransducers.Transducers, out allReflex, out allDiagonal);

            // Reflection is tested first. An empty transducer list leaves both flags true, so it
            // ends up here with count 0 and gets "Reflection arrangement unknown".
            if (allReflex)
            {
                return GetReflexArrangementImage(transducerCount);
            }
            if (allDiagonal)
            {
                return GetDiagonalArrangementImage(transducerCount);
            }
            return UnknownArrangement;
        }

        private TransducerArrangement GetReflexArrangementImage(int transducerCount)
        {
            //transducerCount == 1 || transducerCount == 2 || transducerCount == 4
            System.Windows.Media.ImageSource image;
            // The description is built by appending. A count of 4 gives "Reflection arrangement
            // with 4 beams and 4 planes."
            var description = "Reflection arrangement";
            var isUnknown = false;

            switch (transducerCount)
            {
                case 1:
                    description += " with 1 beam.";
                    image = CreateImageSource(TransducerArrangements._1beam_reflection_120x120);
                    break;
                case 2:
                    description += " with 2 beams and 2 planes.";
                    image = CreateImageSource(TransducerArrangements._2beam_reflection_120x120);
                    break;
                case 4:
                    description += " with 4 beams and 4 planes.";
                    image = CreateImageSource(TransducerArrangements._4beam_4planes_120x120);
                    break;
                // Counts such as 3 fall here. The text ends in " unknown" with no period, and
                // IsUnknown is true.
                default:
                    description += " unknown";
                    image = CreateImageSource(TransducerArrangements.unknown_120x120);
                    isUnknown = true;
                    break;
            }

            return new TransducerArrangement(isUnknown, image, description);
        }

        private TransducerArrangement GetDiagonalArrangementImage(int transducerCount)
        {
            var description = "Diagonal arrangement";
            System.Windows.Media.ImageSource image;
            var isUnknown = false;
            //transducerCount == 1 || transducerCount == 2 || transducerCount == 4
            switch (transducerCount)
            {
                case 1:
                    description += " with 1 beam.";
                    image = CreateImageSource(TransducerArrangements._1beam_diagonal_120x120);
                    break;
                case 2:
                    description += " with 2 beams.";
                    image = CreateImageSource(TransducerArrangements._2beam_diagonal_120x120);
                    break;
                case 4:
                    // For the same count of 4, the diagonal layout reports 2 planes, while the
                    // reflection layout reports 4.
                    description += " with 4 beams and 2 planes.";
                    image = CreateImageSource(TransducerArrangements._4beam_2planes_120x120);
                    break;
                default:
                    description += " unknown";
                    image = CreateImageSource(TransducerArrangements.unknown_120x120);
                    isUnknown = true;
                    break;
            }

            return new TransducerArrangement(isUnknown, image, description);
        }

        private void GetLayoutReflexOrDiagonal(IEnumerable<ILogicTransducer> transducers,
            out bool allReflex,
            out bool allDiagonal)
        {
            // Both flags start true, and each transducer can only clear them. An empty sequence
            // therefore leaves both true.
            allReflex = true;
            allDiagonal = true;
            foreach (var transducer in transducers)
            {
                // An even path number counts as reflection and an odd one as diagonal. Path
                // numbers 2 and 4 leave only allReflex true. Numbers 1 and 2 clear both flags. A
                // negative odd number gives -1 from % in C#, so it clears allDiagonal too.
                allReflex = allReflex && transducer.SoundPathNumber.Value%2 == 0;
                allDiagonal = allDiagonal && transducer.SoundPathNumber.Value%2 == 1;
            }
        }

        #region Unknown Arrangement

        /// <summary>
        /// Every read builds a new TransducerArrangement and a new image.
        /// </summary>
        public TransducerArrangement UnknownArrangement
        {
            get
            {
                return new TransducerArrangement(true,
                    CreateImageSource(TransducerArrangements.unknown_120x120),
                    "Unknown arrangement");
            }
        }

        #endregion
    }
}
