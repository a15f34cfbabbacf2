namespace FieldUpdate.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("FieldUpdate.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static Bitmap alert_img
        {
            get
            {
                object obj2 = ResourceManager.GetObject("alert_img", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap backgroundbig
        {
            get
            {
                object obj2 = ResourceManager.GetObject("backgroundbig", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap backoff2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("backoff2", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap backon2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("backon2", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap bigtick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("bigtick", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap browse
        {
            get
            {
                object obj2 = ResourceManager.GetObject("browse", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap browse_click
        {
            get
            {
                object obj2 = ResourceManager.GetObject("browse_click", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap browse_over
        {
            get
            {
                object obj2 = ResourceManager.GetObject("browse_over", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap browseoff
        {
            get
            {
                object obj2 = ResourceManager.GetObject("browseoff", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap browseon
        {
            get
            {
                object obj2 = ResourceManager.GetObject("browseon", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel_click
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel_click", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel_over
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel_over", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel_small
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel_small", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel_small_click
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel_small_click", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap cancel_small_over
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cancel_small_over", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap checkbox
        {
            get
            {
                object obj2 = ResourceManager.GetObject("checkbox", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap checkboxticked
        {
            get
            {
                object obj2 = ResourceManager.GetObject("checkboxticked", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap connectscreen
        {
            get
            {
                object obj2 = ResourceManager.GetObject("connectscreen", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap dialog_large
        {
            get
            {
                object obj2 = ResourceManager.GetObject("dialog large", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap dialog_larger
        {
            get
            {
                object obj2 = ResourceManager.GetObject("dialog larger", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap dialog_small
        {
            get
            {
                object obj2 = ResourceManager.GetObject("dialog small", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Icon dili_EL_WiFi
        {
            get
            {
                object obj2 = ResourceManager.GetObject("dili_EL_WiFi", resourceCulture);
                return (Icon) obj2;
            }
        }

        internal static Icon ecd_EL_WiFi
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ecd_EL_WiFi", resourceCulture);
                return (Icon) obj2;
            }
        }

        internal static Bitmap ecd_info
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ecd_info", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap ecd_infoon
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ecd_infoon", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Icon EL_WiFi
        {
            get
            {
                object obj2 = ResourceManager.GetObject("EL_WiFi", resourceCulture);
                return (Icon) obj2;
            }
        }

        internal static Bitmap exclaim
        {
            get
            {
                object obj2 = ResourceManager.GetObject("exclaim", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap info
        {
            get
            {
                object obj2 = ResourceManager.GetObject("info", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap infoon
        {
            get
            {
                object obj2 = ResourceManager.GetObject("infoon", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap inputbox
        {
            get
            {
                object obj2 = ResourceManager.GetObject("inputbox", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap location
        {
            get
            {
                object obj2 = ResourceManager.GetObject("location", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_back
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_back", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_back2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_back2", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_back2_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_back2_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_back_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_back_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_cancel
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_cancel", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_cancel_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_cancel_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_cancel_red
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_cancel_red", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_cancel_red_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_cancel_red_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_next
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_next", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_next_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_next_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_ok_green
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_ok_green", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap new_ok_green_on
        {
            get
            {
                object obj2 = ResourceManager.GetObject("new_ok_green_on", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap newtick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("newtick", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap okbut
        {
            get
            {
                object obj2 = ResourceManager.GetObject("okbut", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap oksmall
        {
            get
            {
                object obj2 = ResourceManager.GetObject("oksmall", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap oksmall_click
        {
            get
            {
                object obj2 = ResourceManager.GetObject("oksmall_click", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap oksmall_hover
        {
            get
            {
                object obj2 = ResourceManager.GetObject("oksmall_hover", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress1
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress1", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress2
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress2", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress3
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress3", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress4
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress4", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress5
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress5", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress6
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress6", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress7
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress7", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progress8
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progress8", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progressno
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progressno", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap progressyes
        {
            get
            {
                object obj2 = ResourceManager.GetObject("progressyes", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap sensor
        {
            get
            {
                object obj2 = ResourceManager.GetObject("sensor", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap sensor_img
        {
            get
            {
                object obj2 = ResourceManager.GetObject("sensor_img", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap tick
        {
            get
            {
                object obj2 = ResourceManager.GetObject("tick", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap updatenow
        {
            get
            {
                object obj2 = ResourceManager.GetObject("updatenow", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap updatenow_click
        {
            get
            {
                object obj2 = ResourceManager.GetObject("updatenow_click", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap updatenow_over
        {
            get
            {
                object obj2 = ResourceManager.GetObject("updatenow_over", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap uploadoff
        {
            get
            {
                object obj2 = ResourceManager.GetObject("uploadoff", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap uploadon
        {
            get
            {
                object obj2 = ResourceManager.GetObject("uploadon", resourceCulture);
                return (Bitmap) obj2;
            }
        }

        internal static Bitmap warning
        {
            get
            {
                object obj2 = ResourceManager.GetObject("warning", resourceCulture);
                return (Bitmap) obj2;
            }
        }
    }
}
