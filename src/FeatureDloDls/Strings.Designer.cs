namespace FeatureDloDls {
    /// <summary>
    ///   Třída zdrojů s určením jazyka, zadávání atd.
    /// </summary>
    // Tato třída byla automaticky generována pomocí třídy StronglyTypedResourceBuilder,
    // která je spuštěna nástrojem ResGen nebo sestavením aplikace Visual Studio.
    // Pokud chcete přidat nebo odebrat člena, upravte soubor .ResX a znovu spusťte src nástroj ResGen
    // se zapnutou volbou /str, případně znovu sestavte projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Vrací string ResourceManager s mezipaměti, kterou používá tato třída.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureDloDls.Properties.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechny
        ///   vyhledání prostředků pomocí této třídy zdrojů se silnými typy.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který odpovídá klíči Override.
        /// </summary>
        internal static string OverrideDescription {
            get {
                return ResourceManager.GetString("ViewModel_Override", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec, který odpovídá klíči Switching.
        /// </summary>
        internal static string SwitchingDescription {
            get {
                return ResourceManager.GetString("ViewModel_Switching", resourceCulture);
            }
        }
    }
}
