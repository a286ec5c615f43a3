// Does the loading program's part: loads the plug-in, joins it to a stand-in device and reads, writes,
// saves and loads its configuration.
//   read-device FILE BYTE...   read a device whose bank 25344 holds BYTEs, save the configuration to FILE
//   write-device FILE          load FILE and write it to a device whose bank 25344 is 9 zero bytes
using System;
using System.Data;
using System.Linq;
using CommLayer;
using FeatureDloDls;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;

const ushort Bank = 25344;
IFeaturePlugin plugin = new FeatureDloDls.FeatureDloDls();
var bus = new MemoryBankBus();
var node = new NetworkNode();
string file = args[1];

if (args[0] == "read-device")
{
    bus.SetMemoryBank(node, Bank, args.Skip(2).Select(byte.Parse).ToArray());
    var handler = Connect(plugin.GetViewModel(1));
    handler.ReadConfiguration();
    Print(handler.Model);
    var set = new DataSet(plugin.FeatureId);
    foreach (var item in ((IFileDataHandler)handler).GetFeatureData(true).ItemData.Values)
        set.Tables.Add(item.FeatureData);
    set.WriteXml(file, XmlWriteMode.WriteSchema);
}
else if (args[0] == "write-device")
{
    bus.SetMemoryBank(node, Bank, new byte[9]);
    var handler = Connect(plugin.GetViewModel(1));
    var set = new DataSet();
    set.ReadXml(file);
    var data = new FeatureData(plugin.FeatureId, handler.Model.FeatureIdExtension, handler.Model.FeatureVersion);
    foreach (DataTable table in set.Tables)
        data.ItemData.Add(table.TableName, new FeatureItemData { ItemName = table.TableName, FeatureData = table });
    handler.Model.Copy(((IFileDataHandler)handler).SetFeatureData(data, true, true));
    Print(handler.Model);
    handler.WriteConfiguration();
    Console.WriteLine("Bank " + Bank + ": " + string.Join(" ", bus.GetMemoryBank(node, Bank)));
    Console.WriteLine("Locked: " + bus.IsLocked(node, Bank));
    var readBack = plugin.GetViewModel(1);
    Connect(readBack).ReadConfiguration();
    Console.WriteLine("Matches device: " + handler.Model.EqualsViewModelFromDevice(readBack, false, true));
}

FeatureDataHandlerBase Connect(FeatureViewModel viewModel)
{
    var handler = plugin.GetDataHandler(viewModel);
    handler.Script = plugin.GetScript("Generic", bus);
    handler.ReadNode = node;
    handler.WriteNode = node;
    handler.ErrorMessage += (message, exception) =>
    {
        Console.WriteLine("Error: " + message);
        Environment.Exit(1);
    };
    return handler;
}

static void Print(FeatureViewModel model)
{
    var dloDls = (DloDlsViewModel)model;
    Console.WriteLine("Override: " + dloDls.Override.Value);
    Console.WriteLine("Switching: " + dloDls.Switching.Value);
}
