// Replacement for the Umeng plugin's JSON number node (built by JSON.Parse for numbers).
using System.Globalization;
using System.IO;

namespace Umeng
{
    public class JSONNumber : JSONNode
    {
        private readonly double m_Data;

        public JSONNumber(double aData)
        {
            m_Data = aData;
        }

        public override JSONNodeType Tag
        {
            get { return JSONNodeType.Number; }
        }

        /// <summary>
        /// Shortest text that reads back as the same double, with '.' as the decimal point.
        /// </summary>
        public override string ToString()
        {
            return m_Data.ToString("R", CultureInfo.InvariantCulture);
        }

        internal override string ToString(string aIndent, string aPrefix)
        {
            return ToString();
        }

        /// <summary>
        /// Tag byte, then the 8-byte double.
        /// </summary>
        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Number);
            aWriter.Write(m_Data);
        }
    }
}
