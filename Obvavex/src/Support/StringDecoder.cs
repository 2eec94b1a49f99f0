namespace Support
{
    /// <summary>
    /// Stand-in: the code hides its own strings as encoded text passed to DecodeBase64, and the
    /// class that decoded them is not part of this code base. By the project's rules they stay
    /// hidden, so this returns the text it is given, unchanged.
    /// </summary>
    internal static class StringDecoder
    {
        public static string DecodeBase64(string text)
        {
            return text;
        }
    }
}
