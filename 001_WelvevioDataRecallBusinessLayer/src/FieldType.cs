namespace Welvevio.DataRecall.BusinessLayer
{
    /// <summary>
    /// The kind of data a field holds; it decides how a value is shown and edited.
    /// </summary>
    public enum FieldType
    {
        Plaintext,
        Password,
        Date,
        Time,
        Url,
        Email
    }
}
