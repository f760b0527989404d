/*
 * Makes the Report resource strings load through a custom resource manager.
 */
namespace LordeNo.Localization.Report {
    
    
    public partial class Report {
        
        static Report() {
            // The static constructor runs once, before Report's first use.
            resourceMan = new CustomResourceManager("LordeNo.Localization.Report.Report", typeof(Report).Assembly);
        }
    }
}
