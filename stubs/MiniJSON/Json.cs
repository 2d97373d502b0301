// Stand-in for MiniJSON (namespace MiniJSON) on Newtonsoft.Json: objects become Dictionary<string, object>, arrays
// List<object>, integers long, other numbers double; bad input gives null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
                return r.Read() ? Value(r) : null;
            }
            catch (JsonException) { return null; }
        }


        static object Value(JsonTextReader r)
        {
            switch (r.TokenType)
            {
                case JsonToken.StartObject:
                    var d = new Dictionary<string, object>();
                    while (r.Read() && r.TokenType == JsonToken.PropertyName)
                    {
                        var key = (string)r.Value;
                        r.Read();
                        d[key] = Value(r);
                    }
                    return d;
                case JsonToken.StartArray:
                    var list = new List<object>();
                    while (r.Read() && r.TokenType != JsonToken.EndArray) list.Add(Value(r));
                    return list;
                case JsonToken.Integer:
                    // An integer too large for long arrives as a BigInteger and becomes a double
                    // here; MiniJSON's own parser uses long.TryParse, so it gives 0 instead.
                    return r.Value is long ? r.Value : double.Parse(r.Value.ToString(), CultureInfo.InvariantCulture);
                default:
                    return r.Value;
            }
        }
    }
}
