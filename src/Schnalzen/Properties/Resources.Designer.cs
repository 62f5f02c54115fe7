namespace Schnalzen.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static Bitmap cross =>
            ((Bitmap) ResourceManager.GetObject("cross", resourceCulture));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => 
                resourceCulture;
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap date =>
            ((Bitmap) ResourceManager.GetObject("date", resourceCulture));

        internal static Bitmap disk =>
            ((Bitmap) ResourceManager.GetObject("disk", resourceCulture));

        internal static Bitmap disk_multiple =>
            ((Bitmap) ResourceManager.GetObject("disk_multiple", resourceCulture));

        internal static Bitmap door_in =>
            ((Bitmap) ResourceManager.GetObject("door_in", resourceCulture));

        internal static Bitmap folder_page =>
            ((Bitmap) ResourceManager.GetObject("folder_page", resourceCulture));

        internal static Bitmap group =>
            ((Bitmap) ResourceManager.GetObject("group", resourceCulture));

        internal static Bitmap group_add =>
            ((Bitmap) ResourceManager.GetObject("group_add", resourceCulture));

        internal static Bitmap group_delete =>
            ((Bitmap) ResourceManager.GetObject("group_delete", resourceCulture));

        internal static Bitmap group_edit =>
            ((Bitmap) ResourceManager.GetObject("group_edit", resourceCulture));

        internal static Bitmap information =>
            ((Bitmap) ResourceManager.GetObject("information", resourceCulture));

        internal static Bitmap key =>
            ((Bitmap) ResourceManager.GetObject("key", resourceCulture));

        internal static Bitmap medal_bronze_3 =>
            ((Bitmap) ResourceManager.GetObject("medal_bronze_3", resourceCulture));

        internal static Bitmap medal_gold_3 =>
            ((Bitmap) ResourceManager.GetObject("medal_gold_3", resourceCulture));

        internal static Bitmap medal_silver_3 =>
            ((Bitmap) ResourceManager.GetObject("medal_silver_3", resourceCulture));

        internal static Bitmap number =>
            ((Bitmap) ResourceManager.GetObject("number", resourceCulture));

        internal static Bitmap open =>
            ((Bitmap) ResourceManager.GetObject("open", resourceCulture));

        internal static Bitmap page_white =>
            ((Bitmap) ResourceManager.GetObject("page_white", resourceCulture));

        internal static Bitmap printer =>
            ((Bitmap) ResourceManager.GetObject("printer", resourceCulture));

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Schnalzen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap table =>
            ((Bitmap) ResourceManager.GetObject("table", resourceCulture));
    }
}
