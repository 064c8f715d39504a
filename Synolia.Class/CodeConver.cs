/*
 * Converts text between the GBK (code page 936) and Big5 (code page 950) encodings one character
 * at a time through two lookup arrays. GBtoBIG and BIGtoGB both encode the input to bytes and
 * group them into single bytes or two-byte pairs. Each pair becomes an array index through
 * GBOffset or BIGOffset, and the ushort found there is decoded in the other code page. The
 * constructor runs LoadCode before either conversion can read the arrays.
 */
using System.Text;

namespace Synolia.Class
{
    public partial class CodeConver
    {
        /// <summary>
        /// Indexed by BIGOffset; each entry is a two-byte code, high byte first, that BIGtoGB
        /// decodes with code page 936.
        /// </summary>
        private ushort[] BIG5Order;
        /// <summary>
        /// Indexed by GBOffset; each entry is a two-byte code that GBtoBIG decodes with code page
        /// 950.
        /// </summary>
        private ushort[] GBOrder;
        public CodeConver()
        {
            LoadCode();
        }
        /// <summary>
        /// Splits the value high byte first, so 0xA440 gives {0xA4, 0x40}.
        /// </summary>
        private byte[] Ushort2Byte(ushort ushCode)
        {
            byte[] btCode = new byte[2];
            btCode[0] = (byte)((ushCode >> 8) & 0xFF);
            btCode[1] = (byte)(ushCode & 0xFF);
            return btCode;
        }
        private bool IsGB(byte[] btCode)
        {
            bool bResult = false;
            if (btCode.Length >= 2)
            {
                // Both bytes must fall in 0xA1–0xFE, and the lead byte is also capped at 0xF7.
                if (btCode[0] >= 0xA1 && btCode[0] <= 0xF7 && btCode[1] >= 0xA1 && btCode[1] <= 0xFE)
                    bResult = true;
            }
            return bResult;
        }
        private bool IsBIG(byte[] btCode)
        {
            bool bResult = false;
            if (btCode.Length >= 2)
            {
                // Only the second byte is tested; the lead byte is not range-checked here.
                if ((btCode[1] >= 0x40 && btCode[1] <= 0x7E) || (btCode[1] >= 0xA1 && btCode[1] <= 0xFE))
                    bResult = true;
            }
            return bResult;
        }
        private int GBOffset(byte[] btCode)
        {
            int iOffset = -1;

            //GBK编码表定义A1-F7为汉字编码区
            if (btCode.Length >= 0)
                iOffset = (btCode[0] - 0xA1) * 94 + (btCode[1] - 0xA1);
            return iOffset;
        }
        private int BIGOffset(byte[] btCode)
        {
            int iOffset = -1;

            if (btCode.Length >= 0)
            {
                // Each lead byte covers 157 cells: 63 for trail bytes 0x40–0x7E, then 94 for trail
                // bytes 0xA1–0xFE. A4 40 gives 3 * 157 = 471, and A4 A1 gives 471 + 63 = 534.
                if (btCode[1] >= 0x40 && btCode[1] <= 0x7E)
                    iOffset = (btCode[0] - 0xA1) * 157 + (btCode[1] - 0x40);
                if (btCode[1] >= 0xA1 && btCode[1] <= 0xFE)
                    iOffset = (btCode[0] - 0xA1) * 157 + 63 + (btCode[1] - 0xA1);
            }

            // Stays -1 when the trail byte is in neither range.
            return iOffset;
        }


        public string GBtoBIG(string strCode)
        {
            string strTarget = "";
            int iOffset;
            byte[] tmpCode = new byte[2], bytCode;
            System.Text.Encoding source = System.Text.Encoding.GetEncoding(936), target =
            System.Text.Encoding.GetEncoding(950);
            bytCode = source.GetBytes(strCode);

            for (int i = 0; i < bytCode.Length; i++)
            {
                // A byte above 0x7F that has one following byte starts a pair, and i++ skips its
                // trail byte. Otherwise the byte is taken alone with a zero second byte.
                if ((i + 2) <= bytCode.Length && bytCode[i] > 0x7F)
                {
                    tmpCode[0] = bytCode[i];
                    tmpCode[1] = bytCode[i + 1];
                    i++;
                }
                else
                {
                    tmpCode[0] = bytCode[i];
                    tmpCode[1] = 0;
                }

                //完成转码
                if (IsGB(tmpCode))
                {
                    iOffset = GBOffset(tmpCode);

                    // An offset outside the table makes the original pair decode as Big5 instead.
                    if (iOffset >= 0 && iOffset < GBOrder.Length)
                        strTarget += target.GetString(Ushort2Byte(GBOrder[iOffset]));
                    else
                        strTarget += target.GetString(tmpCode);
                }
                else strTarget += target.GetString(tmpCode, 0, tmpCode[1] == 0 ? 1 : 2);
            }
            return strTarget;
        }
        public string BIGtoGB(string strCode)
        {
            string strTarget = "";

            int iOffset;
            byte[] tmpCode = new byte[2], bytCode;
            System.Text.Encoding source = System.Text.Encoding.GetEncoding(936), target =
            System.Text.Encoding.GetEncoding(950);
            // Here target (950) encodes the input and source (936) decodes the output, the reverse
            // of GBtoBIG.
            bytCode = target.GetBytes(strCode);

            for (int i = 0; i < bytCode.Length; i++)
            {
                if ((i + 2) <= bytCode.Length && bytCode[i] > 0x7F)
                {
                    tmpCode[0] = bytCode[i];
                    tmpCode[1] = bytCode[i + 1];
                    i++;
                }
                else
                {
                    tmpCode[0] = bytCode[i];
                    tmpCode[1] = 0;
                }

                //完成转码
                if (IsBIG(tmpCode))
                {
                    iOffset = BIGOffset(tmpCode);

                    if (iOffset >= 0 && iOffset < BIG5Order.Length)
                        strTarget += source.GetString(Ushort2Byte(BIG5Order[iOffset]));
                    else
                        strTarget += source.GetString(tmpCode);
                }
                else strTarget += source.GetString(tmpCode, 0, tmpCode[1] == 0 ? 1 : 2);
            }
            return strTarget;
        }

        #region 属性方法

        /// <summary>
        /// Gives the length of the array that BIGtoGB indexes.
        /// </summary>
        public int GetBIGCount()
        {
            return BIG5Order.Length;
        }
        public int GetGBCount()
        {
            return GBOrder.Length;
        }

        #endregion

    }
}
