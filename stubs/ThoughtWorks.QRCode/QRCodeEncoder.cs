// Replacement library for ThoughtWorks.QRCode.Codec, which no registry serves: only the members
// that the program calls, handed on to QRCoder.
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            M = QRCodeGenerator.ECCLevel.M
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public int QRCodeScale { get; set; }
        public int QRCodeVersion { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }
        public Color QRCodeForegroundColor { get; set; }
        public Color QRCodeBackgroundColor { get; set; }

        /// <summary>
        /// Draws the text's bytes in the given encoding as a symbol of the set version and error
        /// correction, each module QRCodeScale pixels wide, without a quiet zone.
        /// </summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            // One character a byte, so that QRCoder stores exactly these bytes.
            string bytes = Encoding.GetEncoding(28591).GetString(encoding.GetBytes(content));
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(bytes, (QRCodeGenerator.ECCLevel)QRCodeErrorCorrect, false, false, QRCodeGenerator.EciMode.Default, QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, QRCodeForegroundColor, QRCodeBackgroundColor, false);
            }
        }
    }
}
