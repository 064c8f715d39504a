/*
 * Fills GBOrder and BIG5Order from two embedded resources; ReadOrder reads each resource entry by
 * entry into a ushort array.
 */
using System.IO;
using System.Reflection;

namespace Synolia.Class
{
    public partial class CodeConver
    {
        // The tables are embedded as GBOrder.bin and BIG5Order.bin, one little-endian ushort an entry.
        private void LoadCode()
        {
            GBOrder = ReadOrder("GBOrder.bin");
            BIG5Order = ReadOrder("BIG5Order.bin");
        }
        private ushort[] ReadOrder(string strName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(strName))
            {
                BinaryReader reader = new BinaryReader(stream);
                // Each entry takes two bytes, so a 10-byte resource gives five entries and an odd
                // last byte is left unread.
                ushort[] order = new ushort[stream.Length / 2];
                for (int i = 0; i < order.Length; i++)
                    order[i] = reader.ReadUInt16();
                return order;
            }
        }
    }
}
