namespace SyleLix.Support
{
    /// <summary>
    /// Login creates it first, with the application key; from then on Cryptography encrypts with
    /// that key.
    /// </summary>
    class Config
    {
        public Config(string chave)
        {
            Cryptography.Chave = chave;
        }
    }
}
