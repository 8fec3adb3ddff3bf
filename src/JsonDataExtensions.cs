namespace LitJson
{
    /// <summary>
    /// ValueAsString, which the scripts call on an entry and LitJson 0.19.0 lacks.
    /// </summary>
    public static class JsonDataExtensions
    {
        public static string ValueAsString(this JsonData data)
        {
            return (string)data;
        }
    }
}
