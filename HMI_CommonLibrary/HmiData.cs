namespace HMI_CommonLibrary
{
    /// <summary>
    /// One value on a page: a tag name, or a literal when IsTag is false, and the text shown for it.
    /// </summary>
    public class HmiData
    {
        public string TagName { get; set; } = "";
        public string TagValue { get; set; } = "";
        public int Digit { get; set; }
        public bool IsTag { get; set; }
    }

    /// <summary>
    /// The edge runtime's tag type codes.
    /// </summary>
    public enum egTagDataType
    {
        BOOL = 1,
        CHAR = 2,
        BYTE = 3,
        SHORT = 4,
        USHORT = 5,
        INT = 6,
        UINT = 7,
        LONG = 8,
        ULONG = 9,
        FLOAT = 10,
        DOUBLE = 11,
        STRING = 12
    }
}
