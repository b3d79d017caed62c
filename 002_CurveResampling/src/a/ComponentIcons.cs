namespace a
{
    /// <summary>
    /// The components' icons. The art is missing, so each is a blank placeholder (no image bytes).
    /// </summary>
    internal static class ComponentIcons
    {
        public static readonly byte[] QW = System.Array.Empty<byte>();
        public static readonly byte[] Qu = System.Array.Empty<byte>();
    }
}
