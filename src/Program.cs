/*
 * Calls DataGet.GetDataBitBay, using the first argument as DataGet.ApiUrl if one is given, and
 * prints any WebException message. It then prints the first DataGet.arrnum rows of DataGet.Data,
 * with each row's four fields separated by spaces.
 */
using System;
using System.Net;

namespace CryptoArbitrageDemo
{
    class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                DataGet.ApiUrl = args[0];
            }
            // The WebException is caught so that the loop below still prints the rows counted by
            // arrnum.
            DataGet.Data = new string[9, 4];
            try
            {
                DataGet.GetDataBitBay();
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
            }
            for (int i = 0; i < DataGet.arrnum; i++)
            {
                Console.WriteLine(DataGet.Data[i, 0] + " " + DataGet.Data[i, 1] + " " + DataGet.Data[i, 2] + " " + DataGet.Data[i, 3]);
            }
        }
    }
}
