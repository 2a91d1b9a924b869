/*
 * Dumps a numeric array to a text file, writing each value followed by two spaces; the byte
 * overload prints bytes as integers.
 */
using System.IO.Ports;
using System.Windows.Media.Animation;
using System.IO;

using HidSharp;
namespace WPFPriviRel
{
    class Debug
    {
        static int Test_Number = 0;
        static StreamWriter SW_For_test;
        public static void Test_ComPort(double[] Data_To_Write ,string Name)
        {
            // The file name is Name plus a static call counter shared by both overloads, so Name
            // "com" gives com0.txt, then com1.txt. StreamWriter(path) replaces any existing file
            // with that name.
            string Get_FileName = Name + Test_Number.ToString() + ".txt";
            Test_Number++;    
            SW_For_test = new StreamWriter(Get_FileName);
            for (int i = 0; i < Data_To_Write.Length; i++)
            {
                SW_For_test.Write(Data_To_Write[i]);
                SW_For_test.Write("  ");
            }
            SW_For_test.Close();

        }

        public static void Test_ComPort(byte[] Data_To_Write, string Name)
        {
            string Get_FileName = Name + Test_Number.ToString() + ".txt";
            Test_Number++;
            SW_For_test = new StreamWriter(Get_FileName);
            for (int i = 0; i < Data_To_Write.Length; i++)
            {
                SW_For_test.Write((int)Data_To_Write[i]);
                SW_For_test.Write("  ");
            }
            SW_For_test.Close();
        }
    }
}
