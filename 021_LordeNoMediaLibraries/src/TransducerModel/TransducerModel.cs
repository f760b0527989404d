/*
 * Keeps a fixed catalogue of transducer models and resolves free text to one of them. Each entry
 * pairs a numeric descriptor with a seven-character model code. KnownModels builds the catalogue
 * lazily as an iterator, so every enumeration yields fresh instances. FindByCode scans that
 * sequence case-insensitively and takes the first code found inside the given text. Many codes
 * share one descriptor, so the code alone is the identity used by Equals and GetHashCode.
 * MainFrequency and IsLambwave are not stored; each read passes ModelCode to one static
 * TransducerModelBuilder shared by every instance.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    /// <summary>
    /// Both properties are set once in the constructor, and nothing in this class changes them
    /// afterwards. Instances come from the internal constructor, which only code in the same
    /// assembly can call, and the shown code creates them only inside KnownModels.
    /// </summary>
    internal class TransducerModel: ITransducerModel
    {
        /// <summary>
        /// Stores both values exactly as given, with no checks. A descriptor of 0 or any string is
        /// accepted, and two instances built with the same code but different descriptors will
        /// compare equal. A null modelCode is stored too, but GetHashCode then throws
        /// NullReferenceException.
        /// </summary>
        internal TransducerModel(uint descriptor, string modelCode)
        {
            Descriptor = descriptor;
            ModelCode = modelCode;
        }

        /// <summary>
        /// Because this is an iterator property, each enumeration runs the body from the top and
        /// allocates new TransducerModel objects; nothing is cached between calls. Instances from
        /// separate enumerations still compare equal and hash alike, because Equals and GetHashCode
        /// look only at ModelCode. Enumeration stops as soon as the consumer stops, so a
        /// FirstOrDefault that matches an early entry never builds the later ones.
        /// </summary>
        public static
        IEnumerable<ITransducerModel> KnownModels
        {
            // Reading the property only creates the iterator object; none of the constructor calls
            // below run until enumeration actually starts.
            get
            {
                // There are 446 entries, grouped in ascending descriptor order. A descriptor is
                // repeated for every code in its group; for example, 22001 is shared by the eight
                // codes from here down to GDM1EZ7. Every code is seven characters long, so one
                // code can appear inside another only if the two are identical. The listing order
                // therefore decides FindByCode's result only when the input text holds several
                // codes, and then the entry listed first wins.
                yield return new TransducerModel(22001, "CDM1E51");
                yield return new TransducerModel(22001, "CDM1E52");
                yield return new TransducerModel(22001, "CDM1E53");
                yield return new TransducerModel(22001, "CDM1EZ7");
                yield return new TransducerModel(22001, "GDM1E51");
                yield return new TransducerModel(22001, "GDM1E52");
                yield return new TransducerModel(22001, "GDM1E53");
                yield return new TransducerModel(22001, "GDM1EZ7");
                yield return new TransducerModel(22002, "CDP1E51");
                yield return new TransducerModel(22002, "CDP1E52");
                yield return new TransducerModel(22002, "CDP1E53");
                yield return new TransducerModel(22002, "CDP1EZ7");
                yield return new TransducerModel(22002, "GDP1E51");
                yield return new TransducerModel(22002, "GDP1E52");
                yield return new TransducerModel(22002, "GDP1E53");
                yield return new TransducerModel(22002, "GDP1EZ7");
                yield return new TransducerModel(22004, "CDM1N51");
                yield return new TransducerModel(22004, "CDM1N52");
                yield return new TransducerModel(22004, "CDM1N53");
                yield return new TransducerModel(22004, "CDM1NZ7");
                yield return new TransducerModel(22004, "GDM1N51");
                yield return new TransducerModel(22004, "GDM1N52");
                yield return new TransducerModel(22004, "GDM1N53");
                yield return new TransducerModel(22004, "GDM1NZ7");
                yield return new TransducerModel(22005, "CDP1N51");
                yield return new TransducerModel(22005, "CDP1N52");
                yield return new TransducerModel(22005, "CDP1N53");
                yield return new TransducerModel(22005, "CDP1NZ7");
                yield return new TransducerModel(22005, "GDP1N51");
                yield return new TransducerModel(22005, "GDP1N52");
                yield return new TransducerModel(22005, "GDP1N53");
                yield return new TransducerModel(22005, "GDP1NZ7");
                yield return new TransducerModel(22007, "CDS1N51");
                yield return new TransducerModel(22007, "CDS1N52");
                yield return new TransducerModel(22007, "CDS1N53");
                yield return new TransducerModel(22007, "CDS1NZ7");
                // Group sizes vary widely. This descriptor, 22008, covers 29 codes down to
                // GLK1NW1, the largest group in the list. A code placed in the wrong group keeps
                // its equality and lookup behaviour, because only its Descriptor value changes.
                yield return new TransducerModel(22008, "CDK1N31");
                yield return new TransducerModel(22008, "CDK1N41");
                yield return new TransducerModel(22008, "CDK1N51");
                yield return new TransducerModel(22008, "CDK1N52");
                yield return new TransducerModel(22008, "CDK1N53");
                yield return new TransducerModel(22008, "CDK1N71");
                yield return new TransducerModel(22008, "CDK1N81");
                yield return new TransducerModel(22008, "CDK1NH1");
                yield return new TransducerModel(22008, "CDK1NW1");
                yield return new TransducerModel(22008, "CDK1NZ7");
                yield return new TransducerModel(22008, "CDK1LZ7");
                yield return new TransducerModel(22008, "CLK1N51");
                yield return new TransducerModel(22008, "CLK1N52");
                yield return new TransducerModel(22008, "CLK1N53");
                yield return new TransducerModel(22008, "CLK1N81");
                yield return new TransducerModel(22008, "CLK1NH1");
                yield return new TransducerModel(22008, "CLK1NW1");
                yield return new TransducerModel(22008, "CLK1NZ7");
                yield return new TransducerModel(22008, "GDK1N31");
                yield return new TransducerModel(22008, "GDK1N41");
                yield return new TransducerModel(22008, "GDK1N51");
                yield return new TransducerModel(22008, "GDK1N52");
                yield return new TransducerModel(22008, "GDK1N53");
                yield return new TransducerModel(22008, "GDK1N71");
                yield return new TransducerModel(22008, "GDK1N81");
                yield return new TransducerModel(22008, "GDK1NH1");
                yield return new TransducerModel(22008, "GDK1NW1");
                yield return new TransducerModel(22008, "GDK1NZ7");
                yield return new TransducerModel(22008, "GLK1NW1");
                // Groups do not need a minimum size. This descriptor has two codes, and 22024 and
                // 22025 further down have one each. Nothing in this class looks models up by
                // descriptor, so a small or single-code group needs no special handling.
                yield return new TransducerModel(22010, "CDQ2LZ7");
                yield return new TransducerModel(22010, "CDQ2LK1");
                yield return new TransducerModel(22012, "CDG1N31");
                yield return new TransducerModel(22012, "CDG1N41");
                yield return new TransducerModel(22012, "CDG1N51");
                yield return new TransducerModel(22012, "CDG1N52");
                yield return new TransducerModel(22012, "CDG1N53");
                yield return new TransducerModel(22012, "CDG1N71");
                yield return new TransducerModel(22012, "CDG1N81");
                yield return new TransducerModel(22012, "CDG1NH1");
                yield return new TransducerModel(22012, "CDG1NW1");
                yield return new TransducerModel(22012, "CDG1NZ7");
                yield return new TransducerModel(22012, "CLG1N51");
                yield return new TransducerModel(22012, "CLG1N52");
                yield return new TransducerModel(22012, "CLG1N53");
                yield return new TransducerModel(22012, "CLG1N81");
                yield return new TransducerModel(22012, "CLG1NH1");
                yield return new TransducerModel(22012, "CLG1NW1");
                yield return new TransducerModel(22012, "CLG1NZ7");
                yield return new TransducerModel(22012, "GDG1N31");
                yield return new TransducerModel(22012, "GDG1N41");
                yield return new TransducerModel(22012, "GDG1N51");
                yield return new TransducerModel(22012, "GDG1N52");
                yield return new TransducerModel(22012, "GDG1N53");
                yield return new TransducerModel(22012, "GDG1N71");
                yield return new TransducerModel(22012, "GDG1N81");
                yield return new TransducerModel(22012, "GDG1NH1");
                yield return new TransducerModel(22012, "GDG1NW1");
                yield return new TransducerModel(22012, "GDG1NZ7");
                yield return new TransducerModel(22012, "GLG1NW1");
                // The next three descriptors, 22015, 22016 and 22017, each cover 28 codes in the
                // same arrangement. When editing one group, check the parallel entries in the
                // others, because the file keeps nothing that ties them together.
                yield return new TransducerModel(22015, "CRG1N33");
                yield return new TransducerModel(22015, "CRG1N43");
                yield return new TransducerModel(22015, "CRG1N51");
                yield return new TransducerModel(22015, "CRG1N52");
                yield return new TransducerModel(22015, "CRG1N53");
                yield return new TransducerModel(22015, "CRG1N73");
                yield return new TransducerModel(22015, "CRG1N83");
                yield return new TransducerModel(22015, "CRG1NC3");
                yield return new TransducerModel(22015, "CRG1NH3");
                yield return new TransducerModel(22015, "CRG1NW3");
                yield return new TransducerModel(22015, "CTG1N51");
                yield return new TransducerModel(22015, "CTG1N52");
                yield return new TransducerModel(22015, "CTG1N53");
                yield return new TransducerModel(22015, "CTG1N83");
                yield return new TransducerModel(22015, "CTG1NC3");
                yield return new TransducerModel(22015, "CTG1NH3");
                yield return new TransducerModel(22015, "CTG1NW3");
                yield return new TransducerModel(22015, "GRG1N33");
                yield return new TransducerModel(22015, "GRG1N43");
                yield return new TransducerModel(22015, "GRG1N51");
                yield return new TransducerModel(22015, "GRG1N52");
                yield return new TransducerModel(22015, "GRG1N53");
                yield return new TransducerModel(22015, "GRG1N73");
                yield return new TransducerModel(22015, "GRG1N83");
                yield return new TransducerModel(22015, "GRG1NC3");
                yield return new TransducerModel(22015, "GRG1NH3");
                yield return new TransducerModel(22015, "GRG1NW3");
                yield return new TransducerModel(22015, "GTG1NW3");
                yield return new TransducerModel(22016, "CRH1N33");
                yield return new TransducerModel(22016, "CRH1N43");
                yield return new TransducerModel(22016, "CRH1N51");
                yield return new TransducerModel(22016, "CRH1N52");
                yield return new TransducerModel(22016, "CRH1N53");
                yield return new TransducerModel(22016, "CRH1N73");
                yield return new TransducerModel(22016, "CRH1N83");
                yield return new TransducerModel(22016, "CRH1NC3");
                yield return new TransducerModel(22016, "CRH1NH3");
                yield return new TransducerModel(22016, "CRH1NW3");
                yield return new TransducerModel(22016, "CTH1N51");
                yield return new TransducerModel(22016, "CTH1N52");
                yield return new TransducerModel(22016, "CTH1N53");
                yield return new TransducerModel(22016, "CTH1N83");
                yield return new TransducerModel(22016, "CTH1NC3");
                yield return new TransducerModel(22016, "CTH1NH3");
                yield return new TransducerModel(22016, "CTH1NW3");
                yield return new TransducerModel(22016, "GRH1N33");
                yield return new TransducerModel(22016, "GRH1N43");
                yield return new TransducerModel(22016, "GRH1N51");
                yield return new TransducerModel(22016, "GRH1N52");
                yield return new TransducerModel(22016, "GRH1N53");
                yield return new TransducerModel(22016, "GRH1N73");
                yield return new TransducerModel(22016, "GRH1N83");
                yield return new TransducerModel(22016, "GRH1NC3");
                yield return new TransducerModel(22016, "GRH1NH3");
                yield return new TransducerModel(22016, "GRH1NW3");
                yield return new TransducerModel(22016, "GTH1NW3");
                yield return new TransducerModel(22017, "CRK1N33");
                yield return new TransducerModel(22017, "CRK1N43");
                yield return new TransducerModel(22017, "CRK1N51");
                yield return new TransducerModel(22017, "CRK1N52");
                yield return new TransducerModel(22017, "CRK1N53");
                yield return new TransducerModel(22017, "CRK1N73");
                yield return new TransducerModel(22017, "CRK1N83");
                yield return new TransducerModel(22017, "CRK1NC3");
                yield return new TransducerModel(22017, "CRK1NH3");
                yield return new TransducerModel(22017, "CRK1NW3");
                yield return new TransducerModel(22017, "CTK1N51");
                yield return new TransducerModel(22017, "CTK1N52");
                yield return new TransducerModel(22017, "CTK1N53");
                yield return new TransducerModel(22017, "CTK1N83");
                yield return new TransducerModel(22017, "CTK1NC3");
                yield return new TransducerModel(22017, "CTK1NH3");
                yield return new TransducerModel(22017, "CTK1NW3");
                yield return new TransducerModel(22017, "GRK1N33");
                yield return new TransducerModel(22017, "GRK1N43");
                yield return new TransducerModel(22017, "GRK1N51");
                yield return new TransducerModel(22017, "GRK1N52");
                yield return new TransducerModel(22017, "GRK1N53");
                yield return new TransducerModel(22017, "GRK1N73");
                yield return new TransducerModel(22017, "GRK1N83");
                yield return new TransducerModel(22017, "GRK1NC3");
                yield return new TransducerModel(22017, "GRK1NH3");
                yield return new TransducerModel(22017, "GRK1NW3");
                yield return new TransducerModel(22017, "GTK1NW3");
                yield return new TransducerModel(22019, "CDQ1N51");
                yield return new TransducerModel(22019, "CDQ1N52");
                yield return new TransducerModel(22019, "CDQ1N53");
                yield return new TransducerModel(22019, "CDQ1NZ7");
                yield return new TransducerModel(22019, "GDQ1N51");
                yield return new TransducerModel(22019, "GDQ1N52");
                yield return new TransducerModel(22019, "GDQ1N53");
                yield return new TransducerModel(22019, "GDQ1NZ7");
                yield return new TransducerModel(22020, "CDQ1E51");
                yield return new TransducerModel(22020, "CDQ1E52");
                yield return new TransducerModel(22020, "CDQ1E53");
                yield return new TransducerModel(22020, "CDQ1EZ7");
                yield return new TransducerModel(22020, "GDQ1E51");
                yield return new TransducerModel(22020, "GDQ1E52");
                yield return new TransducerModel(22020, "GDQ1E53");
                yield return new TransducerModel(22020, "GDQ1EZ7");
                yield return new TransducerModel(22021, "CDM2N41");
                yield return new TransducerModel(22021, "CDM2N51");
                yield return new TransducerModel(22021, "CDM2N52");
                yield return new TransducerModel(22021, "CDM2N53");
                yield return new TransducerModel(22021, "CDM2N81");
                yield return new TransducerModel(22021, "CDM2NH1");
                yield return new TransducerModel(22021, "CDM2NW1");
                yield return new TransducerModel(22021, "CDM2NZ7");
                yield return new TransducerModel(22021, "CLM2NW1");
                yield return new TransducerModel(22021, "GDM2N41");
                yield return new TransducerModel(22021, "GDM2N51");
                yield return new TransducerModel(22021, "GDM2N52");
                yield return new TransducerModel(22021, "GDM2N53");
                yield return new TransducerModel(22021, "GDM2N81");
                yield return new TransducerModel(22021, "GDM2NH1");
                yield return new TransducerModel(22021, "GDM2NW1");
                yield return new TransducerModel(22021, "GDM2NZ7");
                yield return new TransducerModel(22021, "GLM2NW1");
                yield return new TransducerModel(22022, "CDP2N41");
                yield return new TransducerModel(22022, "CDP2N51");
                yield return new TransducerModel(22022, "CDP2N52");
                yield return new TransducerModel(22022, "CDP2N53");
                yield return new TransducerModel(22022, "CDP2N81");
                yield return new TransducerModel(22022, "CDP2NH1");
                yield return new TransducerModel(22022, "CDP2NW1");
                yield return new TransducerModel(22022, "CDP2NZ7");
                yield return new TransducerModel(22022, "CLP2NW1");
                yield return new TransducerModel(22022, "GDP2N41");
                yield return new TransducerModel(22022, "GDP2N51");
                yield return new TransducerModel(22022, "GDP2N52");
                yield return new TransducerModel(22022, "GDP2N53");
                yield return new TransducerModel(22022, "GDP2N81");
                yield return new TransducerModel(22022, "GDP2NH1");
                yield return new TransducerModel(22022, "GDP2NW1");
                yield return new TransducerModel(22022, "GDP2NZ7");
                yield return new TransducerModel(22022, "GLP2NW1");
                // Each of these two descriptors has a single entry. A model code that matches
                // either of them yields that descriptor exactly as for any larger group.
                yield return new TransducerModel(22024, "CDM2LZ7");
                yield return new TransducerModel(22025, "CDP2LZ7");
                yield return new TransducerModel(22026, "CRM1N43");
                yield return new TransducerModel(22026, "CRM1N51");
                yield return new TransducerModel(22026, "CRM1N52");
                yield return new TransducerModel(22026, "CRM1N53");
                yield return new TransducerModel(22026, "CRM1N83");
                yield return new TransducerModel(22026, "CRM1NC3");
                yield return new TransducerModel(22026, "CRM1NH3");
                yield return new TransducerModel(22026, "CRM1NW3");
                yield return new TransducerModel(22026, "CTM1N52");
                yield return new TransducerModel(22026, "CTM1NW3");
                yield return new TransducerModel(22026, "GRM1N43");
                yield return new TransducerModel(22026, "GRM1N51");
                yield return new TransducerModel(22026, "GRM1N52");
                yield return new TransducerModel(22026, "GRM1N53");
                yield return new TransducerModel(22026, "GRM1N83");
                yield return new TransducerModel(22026, "GRM1NC3");
                yield return new TransducerModel(22026, "GRM1NH3");
                yield return new TransducerModel(22026, "GRM1NW3");
                yield return new TransducerModel(22026, "GTM1NW3");
                yield return new TransducerModel(22027, "CRP1N43");
                yield return new TransducerModel(22027, "CRP1N51");
                yield return new TransducerModel(22027, "CRP1N52");
                yield return new TransducerModel(22027, "CRP1N53");
                yield return new TransducerModel(22027, "CRP1N83");
                yield return new TransducerModel(22027, "CRP1NC3");
                yield return new TransducerModel(22027, "CRP1NH3");
                yield return new TransducerModel(22027, "CRP1NW3");
                yield return new TransducerModel(22027, "CTP1NW3");
                yield return new TransducerModel(22027, "GRP1N43");
                yield return new TransducerModel(22027, "GRP1N51");
                yield return new TransducerModel(22027, "GRP1N52");
                yield return new TransducerModel(22027, "GRP1N53");
                yield return new TransducerModel(22027, "GRP1N83");
                yield return new TransducerModel(22027, "GRP1NC3");
                yield return new TransducerModel(22027, "GRP1NH3");
                yield return new TransducerModel(22027, "GRP1NW3");
                yield return new TransducerModel(22027, "GTP1NW3");
                yield return new TransducerModel(22028, "CDM2E45");
                yield return new TransducerModel(22028, "CDM2E51");
                yield return new TransducerModel(22028, "CDM2E52");
                yield return new TransducerModel(22028, "CDM2E53");
                yield return new TransducerModel(22028, "CDM2E85");
                yield return new TransducerModel(22028, "CDM2EH5");
                yield return new TransducerModel(22028, "CDM2EW5");
                yield return new TransducerModel(22028, "CDM2EZ7");
                yield return new TransducerModel(22028, "CLM2EW5");
                yield return new TransducerModel(22028, "GDM2E45");
                yield return new TransducerModel(22028, "GDM2E51");
                yield return new TransducerModel(22028, "GDM2E52");
                yield return new TransducerModel(22028, "GDM2E53");
                yield return new TransducerModel(22028, "GDM2E85");
                yield return new TransducerModel(22028, "GDM2EH5");
                yield return new TransducerModel(22028, "GDM2EW5");
                yield return new TransducerModel(22028, "GDM2EZ7");
                yield return new TransducerModel(22028, "GLM2EW5");
                yield return new TransducerModel(22029, "CDP2E45");
                yield return new TransducerModel(22029, "CDP2E51");
                yield return new TransducerModel(22029, "CDP2E52");
                yield return new TransducerModel(22029, "CDP2E53");
                yield return new TransducerModel(22029, "CDP2E85");
                yield return new TransducerModel(22029, "CDP2EH5");
                yield return new TransducerModel(22029, "CDP2EW5");
                yield return new TransducerModel(22029, "CDP2EZ7");
                yield return new TransducerModel(22029, "CLP2EW5");
                yield return new TransducerModel(22029, "GDP2E45");
                yield return new TransducerModel(22029, "GDP2E51");
                yield return new TransducerModel(22029, "GDP2E52");
                yield return new TransducerModel(22029, "GDP2E53");
                yield return new TransducerModel(22029, "GDP2E85");
                yield return new TransducerModel(22029, "GDP2EH5");
                yield return new TransducerModel(22029, "GDP2EW5");
                yield return new TransducerModel(22029, "GDP2EZ7");
                yield return new TransducerModel(22029, "GLP2EW5");
                yield return new TransducerModel(22032, "CDG1LI1");
                yield return new TransducerModel(22032, "CDG1LI8");
                yield return new TransducerModel(22032, "GDG1LI1");
                yield return new TransducerModel(22032, "GDG1LI8");
                yield return new TransducerModel(22034, "CDK1LI1");
                yield return new TransducerModel(22034, "CDK1LI8");
                yield return new TransducerModel(22034, "GDK1LI1");
                yield return new TransducerModel(22034, "GDK1LI8");
                yield return new TransducerModel(22035, "CDM2LI1");
                yield return new TransducerModel(22035, "CDM2LI8");
                yield return new TransducerModel(22035, "GDM2LI1");
                yield return new TransducerModel(22035, "GDM2LI8");
                yield return new TransducerModel(22036, "CDP2LI1");
                yield return new TransducerModel(22036, "CDP2LI8");
                yield return new TransducerModel(22036, "GDP2LI1");
                yield return new TransducerModel(22036, "GDP2LI8");
                yield return new TransducerModel(22037, "CDQ2N51");
                yield return new TransducerModel(22037, "CDQ2N52");
                yield return new TransducerModel(22037, "CDQ2N53");
                yield return new TransducerModel(22037, "CDQ2N81");
                yield return new TransducerModel(22037, "CDQ2NH1");
                yield return new TransducerModel(22037, "CDQ2NW1");
                yield return new TransducerModel(22037, "CDQ2NZ7");
                yield return new TransducerModel(22037, "CLQ2NW1");
                yield return new TransducerModel(22037, "GDQ2N51");
                yield return new TransducerModel(22037, "GDQ2N52");
                yield return new TransducerModel(22037, "GDQ2N53");
                yield return new TransducerModel(22037, "GDQ2N81");
                yield return new TransducerModel(22037, "GDQ2NH1");
                yield return new TransducerModel(22037, "GDQ2NW1");
                yield return new TransducerModel(22037, "GDQ2NZ7");
                yield return new TransducerModel(22037, "GLQ2NW1");
                yield return new TransducerModel(22038, "CDQ2E51");
                yield return new TransducerModel(22038, "CDQ2E52");
                yield return new TransducerModel(22038, "CDQ2E53");
                yield return new TransducerModel(22038, "CDQ2E85");
                yield return new TransducerModel(22038, "CDQ2EH5");
                yield return new TransducerModel(22038, "CDQ2EW5");
                yield return new TransducerModel(22038, "CDQ2EZ7");
                yield return new TransducerModel(22038, "CLQ2EW5");
                yield return new TransducerModel(22038, "GDQ2E51");
                yield return new TransducerModel(22038, "GDQ2E52");
                yield return new TransducerModel(22038, "GDQ2E53");
                yield return new TransducerModel(22038, "GDQ2E85");
                yield return new TransducerModel(22038, "GDQ2EH5");
                yield return new TransducerModel(22038, "GDQ2EW5");
                yield return new TransducerModel(22038, "GDQ2EZ7");
                yield return new TransducerModel(22038, "GLQ2EW5");
                yield return new TransducerModel(22039, "CRQ1N51");
                yield return new TransducerModel(22039, "CRQ1N52");
                yield return new TransducerModel(22039, "CRQ1N53");
                yield return new TransducerModel(22039, "CRQ1N83");
                yield return new TransducerModel(22039, "CRQ1NC3");
                yield return new TransducerModel(22039, "CRQ1NH3");
                yield return new TransducerModel(22039, "CRQ1NW3");
                yield return new TransducerModel(22039, "CTQ1NW3");
                yield return new TransducerModel(22039, "GRQ1N51");
                yield return new TransducerModel(22039, "GRQ1N52");
                yield return new TransducerModel(22039, "GRQ1N53");
                yield return new TransducerModel(22039, "GRQ1N83");
                yield return new TransducerModel(22039, "GRQ1NC3");
                yield return new TransducerModel(22039, "GRQ1NH3");
                yield return new TransducerModel(22039, "GRQ1NW3");
                yield return new TransducerModel(22039, "GTQ1NW3");
                yield return new TransducerModel(22040, "CRG1LI3");
                yield return new TransducerModel(22040, "CRG1LI8");
                yield return new TransducerModel(22040, "GRG1LI3");
                yield return new TransducerModel(22040, "GRG1LI8");
                yield return new TransducerModel(22041, "CRH1LI3");
                yield return new TransducerModel(22041, "CRH1LI8");
                yield return new TransducerModel(22041, "GRH1LI3");
                yield return new TransducerModel(22041, "GRH1LI8");
                yield return new TransducerModel(22042, "CRK1LI3");
                yield return new TransducerModel(22042, "CRK1LI8");
                yield return new TransducerModel(22042, "GRK1LI3");
                yield return new TransducerModel(22042, "GRK1LI8");
                yield return new TransducerModel(22043, "CDM1N62");
                yield return new TransducerModel(22043, "CLM1N62");
                yield return new TransducerModel(22043, "GDM1N62");
                yield return new TransducerModel(22043, "GLM1N62");
                yield return new TransducerModel(22044, "CDP1N62");
                yield return new TransducerModel(22044, "CLP1N62");
                yield return new TransducerModel(22044, "GDP1N62");
                yield return new TransducerModel(22044, "GLP1N62");
                yield return new TransducerModel(22045, "CDQ1N62");
                yield return new TransducerModel(22045, "CLQ1N62");
                yield return new TransducerModel(22045, "GDQ1N62");
                yield return new TransducerModel(22045, "GLQ1N62");
                yield return new TransducerModel(22046, "CRF1N51");
                yield return new TransducerModel(22046, "CRF1N52");
                yield return new TransducerModel(22046, "CRF1N53");
                yield return new TransducerModel(22046, "CRF1N73");
                yield return new TransducerModel(22046, "CRF1N83");
                yield return new TransducerModel(22046, "CRF1NC3");
                yield return new TransducerModel(22046, "CTF1N51");
                yield return new TransducerModel(22046, "CTF1N52");
                yield return new TransducerModel(22046, "CTF1N53");
                yield return new TransducerModel(22046, "CTF1N73");
                yield return new TransducerModel(22046, "CTF1N83");
                yield return new TransducerModel(22046, "CTF1NC3");
                yield return new TransducerModel(22046, "GRF1N51");
                yield return new TransducerModel(22046, "GRF1N52");
                yield return new TransducerModel(22046, "GRF1N53");
                yield return new TransducerModel(22046, "GRF1N73");
                yield return new TransducerModel(22046, "GRF1N83");
                yield return new TransducerModel(22046, "GRF1NC3");
                yield return new TransducerModel(22046, "GTF1N51");
                yield return new TransducerModel(22046, "GTF1N52");
                yield return new TransducerModel(22046, "GTF1N53");
                yield return new TransducerModel(22046, "GTF1NC3");
                yield return new TransducerModel(22047, "CDG1N62");
                yield return new TransducerModel(22047, "CLG1N62");
                yield return new TransducerModel(22047, "GDG1N62");
                yield return new TransducerModel(22047, "GLG1N62");
                yield return new TransducerModel(22048, "CDK1N62");
                yield return new TransducerModel(22048, "CLK1N62");
                yield return new TransducerModel(22048, "GDK1N62");
                yield return new TransducerModel(22048, "GLK1N62");
                yield return new TransducerModel(22049, "CRG1N62");
                yield return new TransducerModel(22049, "GRG1N62");
                yield return new TransducerModel(22050, "CRH1N62");
                yield return new TransducerModel(22050, "GRH1N62");
                yield return new TransducerModel(22051, "CRK1N62");
                yield return new TransducerModel(22051, "GRK1N62");
                yield return new TransducerModel(22052, "CRM1N62");
                yield return new TransducerModel(22052, "CTM1N62");
                yield return new TransducerModel(22052, "GRM1N62");
                yield return new TransducerModel(22052, "GTM1N62");
                yield return new TransducerModel(22053, "CRP1N62");
                yield return new TransducerModel(22053, "CTP1N62");
                yield return new TransducerModel(22053, "GRP1N62");
                yield return new TransducerModel(22053, "GTP1N62");
                yield return new TransducerModel(22054, "CRQ1N62");
                yield return new TransducerModel(22054, "CTQ1N62");
                yield return new TransducerModel(22054, "GRQ1N62");
                yield return new TransducerModel(22054, "GTQ1N62");
                // Unlike most groups, this last one lists its G-prefixed codes before the
                // C-prefixed ones. The codes are distinct, so this order matters only for input
                // text that contains more than one code.
                yield return new TransducerModel(22055, "GRF1LI3");
                yield return new TransducerModel(22055, "GRF1LI8");
                yield return new TransducerModel(22055, "CRF1LI3");
                // A new entry can go anywhere in the list, but its position sets its priority in
                // FindByCode for text holding several codes. Removing or renaming an entry makes
                // FindByCode return false for any text whose only match was that code.
                yield return new TransducerModel(22055, "CRF1LI8");
            }
        }

        /// <summary>
        /// Walks KnownModels in catalogue order and returns the first model whose lower-cased code
        /// occurs anywhere inside the lower-cased input, so the input may carry extra text around
        /// the code. Example: "probe-gdp1ez7-b" is tested against cdm1e51, cdm1e52 and so on; the
        /// first entry it contains is gdp1ez7, so the result is the 22002 entry and true. When
        /// nothing matches, model is null and the method returns false. A null modelCode throws
        /// NullReferenceException at the first comparison.
        /// </summary>
        public
        static
        bool
        FindByCode(string modelCode, 
                   out ITransducerModel model)
        {
            // Both sides use the same ToLower call, so the match ignores case as the current
            // culture defines it. The input is lower-cased again for every entry tried, so text
            // that matches nothing is converted 446 times and builds all 446 instances.
            model = KnownModels.FirstOrDefault(m => modelCode.ToLower().Contains(m.ModelCode.ToLower()));
            // FirstOrDefault yields null for this reference type when no element satisfies the
            // predicate; the returned boolean just reports that outcome, so the out value is
            // meaningful only when it is true.
            return (model != null);
        }

        /// <summary>
        /// This single static builder is initialised with the type, before any instance property
        /// can read it, and every model shares it. The shown code never replaces it. Both derived
        /// properties depend on it on every read.
        /// </summary>
        private static TransducerModelBuilder builder = new TransducerModelBuilder();

        /// <summary>
        /// One descriptor is shared by every code in its group, so it does not identify a single
        /// model. It plays no part in Equals or GetHashCode. The private setter is used only by the
        /// constructor.
        /// </summary>
        public uint Descriptor { get;
                                 private set; }

        /// <summary>
        /// This is the model's identity: Equals and GetHashCode use it alone, and it is the only
        /// value handed to the builder. Its case is stored exactly as passed to the constructor,
        /// which matters for Equals but not for FindByCode.
        /// </summary>
        public string ModelCode { get;
                                  private set; }

        /// <summary>
        /// The value is not cached. Each read calls builder.GetPart2 with ModelCode and returns
        /// that result's MainFrequencyHz, so repeated reads repeat the work. Any exception GetPart2
        /// raises for a code surfaces from this getter, not from the constructor.
        /// </summary>
        public double MainFrequency
        {
            get
            {
                return builder.GetPart2(ModelCode).MainFrequencyHz;
            }
        }

        /// <summary>
        /// This works the same way as MainFrequency, but through builder.GetPart1 and its
        /// IsLambWave flag. It is recomputed on each read, and any failure for a code shows up
        /// here, not when the model is created.
        /// </summary>
        public bool IsLambwave
        {
            get
            {
                return builder.GetPart1(ModelCode).IsLambWave;
            }
        }

        /// <summary>
        /// Builds diagnostic text only; nothing in this class parses it back. For the first
        /// catalogue entry it reads "TransducerModel: CDM1E51 (Desc: 22001 )", including the space
        /// before the closing parenthesis.
        /// </summary>
        public override string ToString()
        {
            return $"TransducerModel: {ModelCode} (Desc: {Descriptor} )";
        }

        /// <summary>
        /// Two models are equal when they have exactly the same runtime type and identical codes,
        /// compared ordinally with case. The descriptor is ignored, which is consistent with
        /// GetHashCode using only ModelCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument never equals an existing instance, and returning here keeps
            // obj.GetType below from being called on null.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // The same reference is equal to itself, so this returns before the type and string
            // comparisons.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This compares exact runtime types, not assignability. An instance of a derived type
            // never equals a plain TransducerModel with the same code, and the check guarantees
            // the cast below cannot fail.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // The static string.Equals compares ordinally, is case-sensitive and accepts nulls. So
            // "cdm1e51" does not equal "CDM1E51" here, although FindByCode treats them as the same
            // code.
            return string.Equals(ModelCode, ((TransducerModel) obj).ModelCode);
        }

        /// <summary>
        /// Hashes ModelCode alone, matching Equals, so equal models land in the same bucket of a
        /// HashSet or Dictionary whatever their descriptors. ModelCode must be non-null here;
        /// otherwise the call throws NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            return ModelCode.GetHashCode();
        }
    }
}
