// Stand-in for the MyJson library: a small JSON reader and writer written from the project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MyJson
{
    /// <summary>A JSON value. ToString gives its compact JSON text.</summary>
    public interface IJsonNode
    {
        bool IsNull();
    }

    public class JsonNode_Object : Dictionary<string, IJsonNode>, IJsonNode
    {
        public bool IsNull() => false;

        public override string ToString()
        {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, IJsonNode> item in this)
                items.Add(JsonNode_ValueString.Quote(item.Key) + ":" + (item.Value == null ? "null" : item.Value.ToString()));
            return "{" + string.Join(",", items) + "}";
        }
    }

    public class JsonNode_Array : List<IJsonNode>, IJsonNode
    {
        public bool IsNull() => false;

        public override string ToString()
        {
            List<string> items = new List<string>();
            foreach (IJsonNode item in this)
                items.Add(item == null ? "null" : item.ToString());
            return "[" + string.Join(",", items) + "]";
        }
    }

    /// <summary>A number; also holds true and false (as 1 and 0) and JSON null.</summary>
    public class JsonNode_ValueNumber : IJsonNode
    {
        double value;
        bool isBool;
        bool isNull;

        public JsonNode_ValueNumber()
        {
        }

        public JsonNode_ValueNumber(double value) => this.value = value;

        public JsonNode_ValueNumber(bool value)
        {
            this.value = value ? 1 : 0;
            isBool = true;
        }

        public void SetNull() => isNull = true;
        public bool IsNull() => isNull;

        public static implicit operator int(JsonNode_ValueNumber node) => (int)node.value;
        public static implicit operator double(JsonNode_ValueNumber node) => node.value;
        public override string ToString()
        {
            if (isNull)
                return "null";
            if (isBool)
                return value != 0 ? "true" : "false";
            if (value == Math.Floor(value) && Math.Abs(value) < 1e15)
                return ((long)value).ToString(CultureInfo.InvariantCulture);
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }

    public class JsonNode_ValueString : IJsonNode
    {
        string value;

        public JsonNode_ValueString(string value) => this.value = value;

        public bool IsNull() => false;
        public static implicit operator string(JsonNode_ValueString node) => node == null ? null : node.value;
        public override string ToString() => value == null ? "null" : Quote(value);

        internal static string Quote(string s)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                int i = "\"\\\n\r\t".IndexOf(c);
                if (i >= 0)
                    sb.Append('\\').Append("\"\\nrt"[i]);
                else if (c < ' ')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }

    /// <summary>The reader: MyJson.Parse turns JSON text into nodes.</summary>
    public class MyJson
    {
        string text;
        int pos;

        public static IJsonNode Parse(string json)
        {
            if (json == null)
                throw new ArgumentNullException("json");
            MyJson reader = new MyJson();
            reader.text = json;
            IJsonNode node = reader.ReadValue();
            reader.SkipSpace();
            if (reader.pos != json.Length)
                throw reader.Error("unexpected text");
            return node;
        }

        IJsonNode ReadValue()
        {
            SkipSpace();
            char c = Peek();
            if (c == '{')
                return ReadObject();
            if (c == '[')
                return ReadArray();
            if (c == '"')
                return new JsonNode_ValueString(ReadString());
            if (Word("true"))
                return new JsonNode_ValueNumber(true);
            if (Word("false"))
                return new JsonNode_ValueNumber(false);
            if (Word("null"))
            {
                JsonNode_ValueNumber node = new JsonNode_ValueNumber();
                node.SetNull();
                return node;
            }
            return ReadNumber();
        }

        JsonNode_Object ReadObject()
        {
            JsonNode_Object node = new JsonNode_Object();
            pos++;
            if (Next('}'))
                return node;
            do
            {
                SkipSpace();
                if (Peek() != '"')
                    throw Error("expected a key");
                string key = ReadString();
                Expect(':');
                node[key] = ReadValue();
            }
            while (Next(','));
            Expect('}');
            return node;
        }

        JsonNode_Array ReadArray()
        {
            JsonNode_Array node = new JsonNode_Array();
            pos++;
            if (Next(']'))
                return node;
            do
            {
                node.Add(ReadValue());
            }
            while (Next(','));
            Expect(']');
            return node;
        }

        string ReadString()
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= text.Length)
                    throw Error("unterminated string");
                char c = text[pos++];
                if (c == '"')
                    return sb.ToString();
                if (c < ' ')
                    throw Error("control character in string");
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                char e = Peek();
                pos++;
                int code;
                int i = "\"\\/bfnrt".IndexOf(e);
                if (e == 'u' && pos + 4 <= text.Length && int.TryParse(text.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                {
                    sb.Append((char)code);
                    pos += 4;
                }
                else if (i >= 0)
                    sb.Append("\"\\/\b\f\n\r\t"[i]);
                else
                    throw Error("bad escape");
            }
        }

        // Takes the run of number characters; double.TryParse then rejects a malformed one.
        JsonNode_ValueNumber ReadNumber()
        {
            int start = pos;
            while (pos < text.Length && "+-.eE0123456789".IndexOf(text[pos]) >= 0)
                pos++;
            double value;
            if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                throw Error("expected a value");
            return new JsonNode_ValueNumber(value);
        }

        bool Word(string word)
        {
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0)
                return false;
            pos += word.Length;
            return true;
        }

        char Peek() => pos < text.Length ? text[pos] : '\0';

        // Skips white space, then takes the character c if it comes next.
        bool Next(char c)
        {
            SkipSpace();
            if (Peek() != c)
                return false;
            pos++;
            return true;
        }

        void Expect(char c)
        {
            if (!Next(c))
                throw Error("expected '" + c + "'");
        }

        void SkipSpace()
        {
            while (pos < text.Length && " \t\n\r".IndexOf(text[pos]) >= 0)
                pos++;
        }

        FormatException Error(string what) => new FormatException("JSON: " + what + " at position " + pos);
    }
}
