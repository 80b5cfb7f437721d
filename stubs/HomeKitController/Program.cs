/*
 * Stand-in for a HomeKit controller (an iPhone, a device, not in the code base): talks the HomeKit accessory
 * protocol to the bridge's endpoint (053, Endpoints node) on this machine. Its pairing (its own keys and the
 * accessory's) is kept in controller.txt in the working folder, as a phone keeps it.
 * Usage: HomeKitController.exe <port> <command>
 *   setup-start              pair setup M1 -> M2: the accessory's salt and SRP public key (or its error)
 *   pair [setup code]        pair setup M1 -> M6; without a code, the code the accessory shows after M1
 *                            (the Endpoints node's Password) is read from the standard input
 *   accessories              pair verify, then GET /accessories
 *   read <aid.iid,...>       pair verify, then GET /characteristics?id=...
 *   write <aid> <iid> <json> pair verify, then PUT /characteristics with the value
 */
using System.Text;

namespace HomeKitController
{
    public static class Program
    {
        private const string StateFile = "controller.txt";

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: HomeKitController.exe <port> setup-start | pair [code] | accessories | read <aid.iid,...> | write <aid> <iid> <json value>");
                return 2;
            }
            using var controller = Load(new HapController("127.0.0.1", int.Parse(args[0])));
            HapResponse response;
            switch (args[1])
            {
                case "setup-start":
                    response = controller.SetupStart();
                    break;
                case "pair":
                    response = controller.Pair(() =>
                    {
                        if (args.Length > 2) return args[2];
                        Console.Error.Write("Setup code: ");
                        return Console.ReadLine()?.Trim();
                    });
                    if (controller.AccessoryLongTermPublicKey != null) Save(controller);
                    break;
                default:
                    response = controller.PairVerify();
                    if (response.Tlv.ContainsKey(HapController.Error)) break;
                    if (args[1] == "accessories") response = controller.Request("GET", "/accessories");
                    else if (args[1] == "read") response = controller.Request("GET", "/characteristics?id=" + args[2]);
                    else if (args[1] == "write")
                        response = controller.Request("PUT", "/characteristics", $"{{\"characteristics\":[{{\"aid\":{args[2]},\"iid\":{args[3]},\"value\":{args[4]}}}]}}");
                    else throw new ArgumentException("Unknown command " + args[1]);
                    break;
            }
            Print(response);
            return response.Status < 300 && !response.Tlv.ContainsKey(HapController.Error) ? 0 : 1;
        }

        private static void Print(HapResponse response)
        {
            Console.WriteLine(response.StatusLine);
            if (response.Headers.TryGetValue("Content-Type", out var type) && type == "application/pairing+tlv8")
                foreach (var item in response.Tlv)
                    Console.WriteLine($"  TLV {Name(item.Key)}: {(item.Value.Length <= 16 ? BitConverter.ToString(item.Value) : item.Value.Length + " bytes")}");
            else if (response.Body.Length > 0)
                Console.WriteLine(response.Text);
        }

        private static string Name(byte type) => type switch
        {
            HapController.State => "State",
            HapController.Salt => "Salt",
            HapController.PublicKey => "PublicKey",
            HapController.Proof => "Proof",
            HapController.EncryptedData => "EncryptedData",
            HapController.Error => "Error",
            _ => type.ToString(),
        };

        private static HapController Load(HapController controller)
        {
            if (!File.Exists(StateFile)) return controller;
            var values = File.ReadAllLines(StateFile).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
            controller.PairingId = values["PairingId"];
            controller.LongTermKey = Convert.FromBase64String(values["LongTermKey"]);
            controller.AccessoryPairingId = values["AccessoryPairingId"];
            controller.AccessoryLongTermPublicKey = Convert.FromBase64String(values["AccessoryLongTermPublicKey"]);
            return controller;
        }

        private static void Save(HapController controller) =>
            File.WriteAllText(StateFile, new StringBuilder()
                .AppendLine("PairingId=" + controller.PairingId)
                .AppendLine("LongTermKey=" + Convert.ToBase64String(controller.LongTermKey))
                .AppendLine("AccessoryPairingId=" + controller.AccessoryPairingId)
                .AppendLine("AccessoryLongTermPublicKey=" + Convert.ToBase64String(controller.AccessoryLongTermPublicKey)).ToString());
    }
}
