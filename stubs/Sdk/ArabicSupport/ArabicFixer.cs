// Stand-in for the ArabicSupport plugin: Fix hands back its input unchanged.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str) { return str; }
    }
}
