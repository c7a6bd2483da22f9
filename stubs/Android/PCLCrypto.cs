// Stand-in for PCLCrypto: the game calls none of it; its Resource.Designer.cs only sets the
// library's resource ids.
namespace PCLCrypto
{
    public class Resource
    {
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
