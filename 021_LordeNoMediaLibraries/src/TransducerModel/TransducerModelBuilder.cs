/*
 * Lets a caller pick a transducer model code in three steps and then resolve it to a known model.
 * Each GetValidParts overload filters TransducerModel.KnownModels by the parts already chosen and
 * maps the remaining models to their next code segment, so only combinations that exist are
 * offered. Create joins the chosen parts into one code string and looks it up. The string parsers
 * split a raw code at fixed offsets 0–1, 2–3 and 4–6.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    class TransducerModelBuilder : ITransducerModelBuilder
    {
        public IEnumerable<ITransducerModelCodePart1> GetValidParts()
        {
            // Distinct removes repeats by reference, which works because each segment code exists
            // as a single shared instance.
            return TransducerModel.KnownModels.Select(GetPart1).Distinct();
        }

        public IEnumerable<ITransducerModelCodePart2> GetValidParts(ITransducerModelCodePart1 part1)
        {
            return
                TransducerModel.KnownModels.Where(m => IsPart1(m, part1)).Select(GetPart2).Distinct();
        }

        public IEnumerable<ITransducerModelCodePart3> GetValidParts(ITransducerModelCodePart1 part1, ITransducerModelCodePart2 part2)
        {
            return
                TransducerModel.KnownModels.Where(m => IsPart1(m, part1)).Where(m => IsPart2(m, part2)).Select(GetPart3).Distinct();
        }

        public ITransducerModel Create(ITransducerModelCodePart1 part1, ITransducerModelCodePart2 part2, ITransducerModelCodePart3 part3)
        {
            // Each part's ToString returns its Code, so CD, M1 and N51 give the key "CDM1N51".
            var key = string.Format("{0}{1}{2}", part1, part2, part3);

            ITransducerModel model;
            if (!TransducerModel.FindByCode(key, out model))
                throw new System.ArgumentException("TransducerModelCode not known.");

            return model;
        }

        #region Parser
        /// <summary>
        /// The parsers compare ignoring case and return null for codes that are too short or
        /// segments that are not listed; for "cdm1n51" they yield CD, M1 and N51.
        /// </summary>
        public ITransducerModelCodePart1 GetPart1(string modelCode)
        {
            if (modelCode.Length < 2)
                return null;

            return TransducerModelCodePart1.All.SingleOrDefault(c => modelCode.Substring(0, 2).Equals(c.Code, System.StringComparison.InvariantCultureIgnoreCase));
        }

        public ITransducerModelCodePart2 GetPart2(string modelCode)
        {
            if (modelCode.Length < 4)
                return null;

            return TransducerModelCodePart2.All.SingleOrDefault(c => modelCode.Substring(2, 2).Equals(c.Code, System.StringComparison.InvariantCultureIgnoreCase));
        }

        public ITransducerModelCodePart3 GetPart3(string modelCode)
        {
            if (modelCode.Length < 7)
                return null;

            return TransducerModelCodePart3.All.SingleOrDefault(c => modelCode.Substring(4, 3).Equals(c.Code, System.StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Unlike the parsers, these checks compare ordinally and case-sensitively against the
        /// model's stored code.
        /// </summary>
        static bool IsPart1(ITransducerModel model, ITransducerModelCodePart1 part1)
        {
            return string.Equals(model.ModelCode.Substring(0, 2), part1.Code);
        }

        static bool IsPart2(ITransducerModel model, ITransducerModelCodePart2 part2)
        {
            return string.Equals(model.ModelCode.Substring(2, 2), part2.Code);
        }

        #endregion

        #region GetPartN

        /// <summary>
        /// Single throws if a known model's segment matches no listed part, so every entry in
        /// KnownModels must use listed segments and be at least seven characters long.
        /// </summary>
        private ITransducerModelCodePart1 GetPart1(ITransducerModel model)
        {
            return TransducerModelCodePart1.All.Single(part => string.Equals(part.Code, model.ModelCode.Substring(0, 2)));
        }

        private ITransducerModelCodePart2 GetPart2(ITransducerModel model)
        {
             return TransducerModelCodePart2.All.Single(part => string.Equals(part.Code, model.ModelCode.Substring(2, 2)));
       }

        private ITransducerModelCodePart3 GetPart3(ITransducerModel model)
        {
            return TransducerModelCodePart3.All.Single(part => string.Equals(part.Code, model.ModelCode.Substring(4, 3)));
        }

        #endregion
    }
}
