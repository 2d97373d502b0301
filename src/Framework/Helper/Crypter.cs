namespace Framework.Helper
{
    public static class Crypter
    {
        /// <summary>
        /// Replaces bytes by their DES encryption (EByte.DESEncrypt).
        /// </summary>
        public static void Encypt(ref byte[] bytes)
        {
            bytes = EByte.DESEncrypt(bytes);
        }
    }
}
