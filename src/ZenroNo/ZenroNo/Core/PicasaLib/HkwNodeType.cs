namespace ObroTor.PicasaLib
{
    /// <summary>
    /// Possible node-types
    /// </summary>
    public enum HkwNodeType { Keyword = 0, Category = 1, Synonym = 2 }
}
