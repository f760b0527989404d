namespace LordeNo.Localization.UI {
    using System;
    using System.ComponentModel;
    
    
    public partial class UI {
        
        /// <summary>
        ///   Raised for a static text property, so bindings to the static texts read them again
        ///   after the display culture has changed.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;
        
        static UI() {
            resourceMan = new CustomResourceManager("LordeNo.Localization.UI.UI", typeof(UI).Assembly);
        }
        
        public static void RaiseStaticPropertyChanged(string propertyName) {
            var handler = StaticPropertyChanged;
            if (handler != null) {
                handler(null, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
