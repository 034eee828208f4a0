// Stand-in for Android.Resource: the framework resource numbers the app names (values as the
// platform's framework-res gives them).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Animation
        {
            public const int FadeIn = 0x010a0000;
            public const int FadeOut = 0x010a0001;
        }

        public sealed class Attribute
        {
            public const int ButtonStyle = 0x01010048;
            public const int EditTextStyle = 0x0101006e;
            public const int Hint = 0x01010150;
        }

        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Text1 = 0x01020014;
            public const int Home = 0x0102002c;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
        }

        public sealed class Style
        {
            public const int ThemeDeviceDefaultDialog = 0x0103012e;
        }

        /// <summary>Framework resources by name (GetIdentifier with package "android"); the date
        /// picker's day field is among the ids.</summary>
        internal static int GetIdentifier(string name, string type)
        {
            switch (type + "/" + name)
            {
                case "id/content": return Id.Content;
                case "id/text1": return Id.Text1;
                case "id/home": return Id.Home;
                case "id/day": return 0x01020242;
                case "anim/fade_in": return Animation.FadeIn;
                case "anim/fade_out": return Animation.FadeOut;
                case "layout/simple_list_item_1": return Layout.SimpleListItem1;
                default: return 0;
            }
        }
    }
}
