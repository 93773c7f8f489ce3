namespace PhotoRecovery.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((_resourceManager == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PhotoRecovery.Properties.Resources", typeof(Resources).Assembly);
                    _resourceManager = temp;
                }
                return _resourceManager;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        internal static byte[] GetData() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92490), _resourceCulture);
            return ((byte[])(obj));
        }
        
        internal static System.Drawing.Icon GetIcon() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92506), _resourceCulture);
            return ((System.Drawing.Icon)(obj));
        }
        
        // The tray icons of the balloons (the program's and the USB notice's).
        internal static System.Drawing.Icon RecoverLogoSquareIcon_32 {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("RecoverLogoSquareIcon_32", _resourceCulture))); }
        }

        internal static System.Drawing.Icon USBNotify {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("USBNotify", _resourceCulture))); }
        }

        // The result list's view-switch tab images.
        internal static System.Drawing.Bitmap pTab1Disable {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pTab1Disable", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap pTab2 {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pTab2", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap pTabEnable {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pTabEnable", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap pTab2Disable {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pTab2Disable", _resourceCulture))); }
        }

        // The language flags (cLanguageSettings).
        internal static System.Drawing.Bitmap GB {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GB", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap DK {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DK", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap NL {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NL", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap FR {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("FR", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap DE {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DE", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap IT {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("IT", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap JP {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("JP", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap NO {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("NO", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap PT {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("PT", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap ES {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ES", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap SE {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SE", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap FI {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("FI", _resourceCulture))); }
        }

        internal static System.Drawing.Bitmap RU {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RU", _resourceCulture))); }
        }
        
        internal static System.Drawing.Bitmap GetImage01() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92526), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage02() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92546), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage03() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92584), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage04() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92610), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage05() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92634), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage06() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92662), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage07() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92676), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage08() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92702), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage09() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92730), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage10() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92756), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage11() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92782), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage12() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92794), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage13() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92806), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage14() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92836), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage15() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92862), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage16() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92902), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage17() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92924), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage18() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92960), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage19() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(92988), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage20() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93016), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage21() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93046), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage22() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93068), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage23() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93094), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage24() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93124), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage25() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93158), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage26() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93186), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap no_Preview {
            get {
                object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3796), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GetImage27() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93198), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage28() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93230), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage29() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93256), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap Processing {
            get {
                object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(3986), _resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GetImage30() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93290), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage31() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93310), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage32() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93334), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage33() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93350), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage34() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93384), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage35() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93412), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage36() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93424), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage37() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93444), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage38() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93464), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage39() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93492), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage40() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93520), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage41() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93544), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage42() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93572), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage43() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93604), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
        
        internal static System.Drawing.Bitmap GetImage44() {
            object obj = ResourceManager.GetObject(taYW6vNxO9LATrviI0g.gNb2p1N9EBXoBPSNNou.QcESjueEjB(93640), _resourceCulture);
            return ((System.Drawing.Bitmap)(obj));
        }
    }
}
