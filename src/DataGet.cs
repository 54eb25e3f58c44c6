/*
 * Fetches a ticker for each of nine USD pairs from an exchange's public API, one blocking request
 * at a time, and writes one row per pair into the shared static Data table. Each row holds the
 * pair renamed with a USDT suffix, two price tokens cut from the response, and an exchange label.
 * Data must already be allocated with at least nine rows and four columns before GetDataBitBay
 * runs, and arrnum counts filled rows without being reset here.
 */
using System;
using System.IO;
using System.Net;

namespace CryptoArbitrageDemo
{
    class DataGet
    {
        public static int arrnum;
        public static string[,] Data;
        public static string ApiUrl = " https://bitbay.net/API/Public/";
        public static void GetDataBitBay()
        {
            //arraya
            string[] tab = new string[]
            {
                "BTCUSD", "ETHUSD", "LTCUSD", "XRPUSD", "GAMEUSD", "DASHUSD", "LSKUSD", "BTGUSD", "BCCUSD"
            };
            //arrayb
            string[] tabZam = new string[]
            {
                "BTCUSDT", "ETHUSDT", "LTCUSDT", "XRPUSDT", "GAMEUSDT", "DASHUSDT", "LSKUSDT", "BTGUSDT", "BCCUSDT"
            };
            //separatory
            string[] separators = new string[]
            {
                "\"", "{", "}", ":", "[", "]", ","
            };
            string json = string.Empty;

            // The bound of 9 must match both tab and tabZam, which are read with the same index,
            // so each pair and its renamed symbol must sit at the same position in the two arrays.
            for (int i = 0; i < 9; i++)
            {
                //połączenie ze stroną
                string url = ApiUrl + tab[i] + "/orderbook/ticker.json";
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                // GetResponse throws on a failed request or error status, which ends the loop and
                // leaves the rows before i filled and the later ones untouched.
                using (HttpWebResponse resp = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (Stream responseStream = resp.GetResponseStream())
                    {
                        using (StreamReader read = new StreamReader(responseStream))
                        {
                            json = read.ReadToEnd();
                        }
                    }
                }//zczytanie strony
                // Splitting on quotes, braces, colons, brackets and commas leaves keys and values as
                // alternating tokens, so tokens 7 and 9 are the two prices only while the response
                // keeps its field order.
                string[] parts = json.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                //segregacja danych
                int arrlength, start, stop, liter;
                arrlength = parts.Length;
                arrlength = arrlength / 16;
                arrlength = arrlength * 3;
                start = 7;
                stop = 9;
                liter = arrlength / 3;
                // Row i layout: column 0 the renamed symbol, columns 1 and 2 split tokens 7 and 9,
                // column 3 the source label.
                Data[i, 0] = tabZam[i];
                Data[i, 1] = parts[start];
                Data[i, 2] = parts[stop];
                Data[i, 3] = "BITBAY";
                Data[i, 2] = Data[i, 2].Replace(",", ".");
                Data[i, 1] = Data[i, 1].Replace(",", ".");
                start = start + 16;
                stop = stop + 16;
                // Incremented once per pair, so a full run adds 9 and a second run continues from
                // 9.
                arrnum++;
            }
        }
    }
}
