namespace ObriRa.NozzlePage.Models
{
    /// <summary>
    /// 校准表格单元格类型
    /// </summary>
    public enum DataType
    {
        Header,
        Base,
        Content
    }
}
