using System;
using System.IO;
using Newtonsoft.Json;
using VELLENO.OBNELIOLib.Models;

namespace VELLENO.Example
{
    /// <summary>
    /// Usage: example USERNAME PASSWORD REPLY.json PIECES
    /// Prints the login request's JSON, then each listed product's quantity text for PIECES.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4 || !args[3].IsNumeric())
            {
                Console.Error.WriteLine("usage: example USERNAME PASSWORD REPLY.json PIECES");
                return 2;
            }

            var request = new LoginModelRequest { UserName = args[0], Password = args[1] };
            Console.WriteLine(JsonConvert.SerializeObject(request));

            var reply = JsonConvert.DeserializeObject<ListProductsModelResponse>(File.ReadAllText(args[2]));
            int pezzi = int.Parse(args[3]);
            foreach (var prd in reply.ProductList)
            {
                Console.WriteLine($"{prd.TYPE} ({prd.PezziCollo?.ToString() ?? "-"} per case): {prd.GetQtaOutput(pezzi)}");
            }
            return 0;
        }
    }
}
