namespace Ixritra.Shared.NetStandard.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Resources;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Globalization;
    
    
    [CompilerGenerated()]
    [DebuggerNonUserCode()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class CaptionResources {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal CaptionResources() {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    ResourceManager temp = new ResourceManager("Ixritra.Shared.NetStandard.Properties.CaptionResources", typeof(CaptionResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _008A69C3A0460EBE17EB0C9598A2564A {
            get {
                return ResourceManager.GetString("_008A69C3A0460EBE17EB0C9598A2564A", resourceCulture);
            }
        }
        
        internal static string _041A9C4A3BBDEA078104CFD9D280720F {
            get {
                return ResourceManager.GetString("_041A9C4A3BBDEA078104CFD9D280720F", resourceCulture);
            }
        }
        
        internal static string _1103EA95053FAC0236A76A7EEF9BB1B3 {
            get {
                return ResourceManager.GetString("_1103EA95053FAC0236A76A7EEF9BB1B3", resourceCulture);
            }
        }
        
        internal static string _20BDA966A25587AC032F9AD7804D40FB {
            get {
                return ResourceManager.GetString("_20BDA966A25587AC032F9AD7804D40FB", resourceCulture);
            }
        }
        
        internal static string _211145A8F13B693CD478DDC0C6EA2BC3 {
            get {
                return ResourceManager.GetString("_211145A8F13B693CD478DDC0C6EA2BC3", resourceCulture);
            }
        }
        
        internal static string _23E9A00FB12A6356AEBC1CB3236B074A {
            get {
                return ResourceManager.GetString("_23E9A00FB12A6356AEBC1CB3236B074A", resourceCulture);
            }
        }
        
        internal static string _319FC3B9B8F0ABBD757E387800CF8BF1 {
            get {
                return ResourceManager.GetString("_319FC3B9B8F0ABBD757E387800CF8BF1", resourceCulture);
            }
        }
        
        internal static string _38239E24DB2CF264218F75F591901BF0 {
            get {
                return ResourceManager.GetString("_38239E24DB2CF264218F75F591901BF0", resourceCulture);
            }
        }
        
        internal static string _3DF45DBEA4AEECB103F74F1A1873EEA6 {
            get {
                return ResourceManager.GetString("_3DF45DBEA4AEECB103F74F1A1873EEA6", resourceCulture);
            }
        }
        
        internal static string _48650E17C057CCFCE3345E64DC660D9C {
            get {
                return ResourceManager.GetString("_48650E17C057CCFCE3345E64DC660D9C", resourceCulture);
            }
        }
        
        internal static string _5268DAAC5B457AF9CA6CD1BC3B686382 {
            get {
                return ResourceManager.GetString("_5268DAAC5B457AF9CA6CD1BC3B686382", resourceCulture);
            }
        }
        
        internal static string _56BD9654CD7DA1AE2C0FF81E5BD437A4 {
            get {
                return ResourceManager.GetString("_56BD9654CD7DA1AE2C0FF81E5BD437A4", resourceCulture);
            }
        }
        
        internal static string _5873499C95DC7072FB9DEB05C34AE77C {
            get {
                return ResourceManager.GetString("_5873499C95DC7072FB9DEB05C34AE77C", resourceCulture);
            }
        }
        
        internal static string _5E1321F1DE5B31567050868C22A1AE18 {
            get {
                return ResourceManager.GetString("_5E1321F1DE5B31567050868C22A1AE18", resourceCulture);
            }
        }
        
        internal static string _6543BC64D1FEBDEC290141A6D1BE415D {
            get {
                return ResourceManager.GetString("_6543BC64D1FEBDEC290141A6D1BE415D", resourceCulture);
            }
        }
        
        internal static string _689538AF53B131AE7105F8F5D489B12A {
            get {
                return ResourceManager.GetString("_689538AF53B131AE7105F8F5D489B12A", resourceCulture);
            }
        }
        
        internal static string _705310ABE0A30A50FC70CDD54C5C3F9C {
            get {
                return ResourceManager.GetString("_705310ABE0A30A50FC70CDD54C5C3F9C", resourceCulture);
            }
        }
        
        internal static string _763B1EA69977B850C0DF0877BEE4CEA0 {
            get {
                return ResourceManager.GetString("_763B1EA69977B850C0DF0877BEE4CEA0", resourceCulture);
            }
        }
        
        internal static string _77DC7D494E22D662A91BCDD49011BCE3 {
            get {
                return ResourceManager.GetString("_77DC7D494E22D662A91BCDD49011BCE3", resourceCulture);
            }
        }
        
        internal static string _8526D9DDD640276E9562649E88F32D74 {
            get {
                return ResourceManager.GetString("_8526D9DDD640276E9562649E88F32D74", resourceCulture);
            }
        }
        
        internal static string _87F02EC162461F01F3CDA2CE6D0DB7B9 {
            get {
                return ResourceManager.GetString("_87F02EC162461F01F3CDA2CE6D0DB7B9", resourceCulture);
            }
        }
        
        internal static string _8D24FFADD4DE7A964067184F6EEB03AA {
            get {
                return ResourceManager.GetString("_8D24FFADD4DE7A964067184F6EEB03AA", resourceCulture);
            }
        }
        
        internal static string _911B09356BC93BCD1C278A93B18969AF {
            get {
                return ResourceManager.GetString("_911B09356BC93BCD1C278A93B18969AF", resourceCulture);
            }
        }
        
        internal static string _929B2C5E491CBE27F3D96EAAF1039727 {
            get {
                return ResourceManager.GetString("_929B2C5E491CBE27F3D96EAAF1039727", resourceCulture);
            }
        }
        
        internal static string _9B7D110DFAE87D76E63E7C34B936DBCF {
            get {
                return ResourceManager.GetString("_9B7D110DFAE87D76E63E7C34B936DBCF", resourceCulture);
            }
        }
        
        internal static string _9DD51F6DAF7FF0D8DE41D25A03E249C9 {
            get {
                return ResourceManager.GetString("_9DD51F6DAF7FF0D8DE41D25A03E249C9", resourceCulture);
            }
        }
        
        internal static string _A0F1A7C0D5E59E35547265F8666D4C11 {
            get {
                return ResourceManager.GetString("_A0F1A7C0D5E59E35547265F8666D4C11", resourceCulture);
            }
        }
        
        internal static string _B6E855F7A915C3A54FDAFF5CE572361E {
            get {
                return ResourceManager.GetString("_B6E855F7A915C3A54FDAFF5CE572361E", resourceCulture);
            }
        }
        
        internal static string _BA970EF31A5FAC09E5842DB985F3AD36 {
            get {
                return ResourceManager.GetString("_BA970EF31A5FAC09E5842DB985F3AD36", resourceCulture);
            }
        }
        
        internal static string _C381C97F35E2F9B52E164F5C4A393ADC {
            get {
                return ResourceManager.GetString("_C381C97F35E2F9B52E164F5C4A393ADC", resourceCulture);
            }
        }
        
        internal static string _CE41D63C2275A9DA612522E2FDAD01B8 {
            get {
                return ResourceManager.GetString("_CE41D63C2275A9DA612522E2FDAD01B8", resourceCulture);
            }
        }
        
        internal static string _D3889FD7278E7975B724341A76D071D2 {
            get {
                return ResourceManager.GetString("_D3889FD7278E7975B724341A76D071D2", resourceCulture);
            }
        }
        
        internal static string _D5C434D288927DF1EDCFFB62FEB347B2 {
            get {
                return ResourceManager.GetString("_D5C434D288927DF1EDCFFB62FEB347B2", resourceCulture);
            }
        }
        
        internal static string _D7766F16A327102956728D588C879DEE {
            get {
                return ResourceManager.GetString("_D7766F16A327102956728D588C879DEE", resourceCulture);
            }
        }
        
        internal static string _D7C7ECC28ECA392F0F3AAC993C1AB11F {
            get {
                return ResourceManager.GetString("_D7C7ECC28ECA392F0F3AAC993C1AB11F", resourceCulture);
            }
        }
        
        internal static string _DD7E74A1989DDCB0F42EBFEE6AE0AD0C {
            get {
                return ResourceManager.GetString("_DD7E74A1989DDCB0F42EBFEE6AE0AD0C", resourceCulture);
            }
        }
        
        internal static string _E570C746ED32475C2AE9B44B9D76EB6B {
            get {
                return ResourceManager.GetString("_E570C746ED32475C2AE9B44B9D76EB6B", resourceCulture);
            }
        }
        
        internal static string _EE622AC9ADC74061A5DFB955B2FD82B7 {
            get {
                return ResourceManager.GetString("_EE622AC9ADC74061A5DFB955B2FD82B7", resourceCulture);
            }
        }
        
        internal static string _F57347D577C24ECA25987D4CF984D03A {
            get {
                return ResourceManager.GetString("_F57347D577C24ECA25987D4CF984D03A", resourceCulture);
            }
        }
        
        internal static string _F8804F6AFDA95D387D486BEEA516E313 {
            get {
                return ResourceManager.GetString("_F8804F6AFDA95D387D486BEEA516E313", resourceCulture);
            }
        }
        
        internal static string _FAE68ACBCCFE6640C62647ECF33E3155 {
            get {
                return ResourceManager.GetString("_FAE68ACBCCFE6640C62647ECF33E3155", resourceCulture);
            }
        }
    }
}
