// Does the host's part for one node: finds it by its PluginInfo, creates its pins through the in-memory
// stand-in for vvvv, sets its config and input pins from the arguments, evaluates it and prints its outputs.
//   dotnet run --project example -- "+ (Value Threaded)" "Input Count=3" "Input 1=1,2,3" "Input 2=10" "Input 3=100"
using System;
using System.Globalization;
using System.Linq;
using VVVV.Nodes;
using VVVV.PluginInterfaces.V1;

var plugins = MemoryPluginHost.FindPlugins(typeof(ValueOperatorNode).Assembly);
if (args.Length == 0)
{
    foreach (var name in plugins.Keys) Console.WriteLine(name);
    return 0;
}
if (!plugins.TryGetValue(args[0], out var type))
{
    Console.WriteLine("Unknown node: " + args[0] + " (run without arguments to list the nodes)");
    return 1;
}

var host = new MemoryPluginHost((IPlugin)Activator.CreateInstance(type));
var settings = args.Skip(1).Select(arg => arg.Split('=', 2))
    .ToLookup(s => s.Length == 2 && host[s[0]]?.Direction == TPinDirection.Config);
foreach (var setting in settings[true])
{
    host.Configurate(setting[0], Parse(setting[1]));
}
foreach (var setting in settings[false])
{
    var pin = host[setting[0]];
    if (pin?.Direction != TPinDirection.Input || setting.Length < 2)
    {
        Console.WriteLine("Unknown input pin: " + string.Join("=", setting) + " (write Pin=v1,v2,...)");
        return 1;
    }
    pin.Values = Parse(setting[1]);
}

host.Evaluate();
foreach (var pin in host.Pins.Where(p => p.Direction == TPinDirection.Output))
{
    Console.WriteLine(pin.Name + ": " + string.Join(", ", pin.Values.Select(v => v.ToString(CultureInfo.InvariantCulture))));
}
return 0;

static double[] Parse(string values)
{
    return values.Length == 0 ? new double[0] : values.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
}
