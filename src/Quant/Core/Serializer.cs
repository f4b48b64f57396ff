using Newtonsoft.Json;

namespace Quant.Core
{
    public static class Serializer
    {
        /// <summary>
        /// Reads JSON text into an object; null when the text is not valid JSON of that shape.
        /// </summary>
        public static T ParseJson<T>(string json) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
