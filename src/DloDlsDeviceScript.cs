/*
 * Reads and writes the two Dlo/Dls flags in one device memory bank at a fixed offset: a read turns
 * the first two reply bytes into rows of the Override and Switching tables, and a write happens
 * between an unlock and a lock of that bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DloDlsDeviceScript : DloDlsScriptBase
{
    private const ushort FEATURE_MB = 25344;
    private const byte DAYLIGHT_SETTINGS_START = 4;

    public DloDlsDeviceScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadValuesFromNode(NetworkNode node)
    {
        this.ReadMemoryBank(FEATURE_MB, DAYLIGHT_SETTINGS_START, 5, this.ReadNode, node);
    }

    protected override void WriteNode(byte[] data, NetworkNode node)
    {
        this.UnlockMemoryBank(FEATURE_MB, node);
        this.WriteMemoryBank(FEATURE_MB, DAYLIGHT_SETTINGS_START, data, node);
        this.LockMemoryBank(FEATURE_MB, node);
    }

    private void ReadNode(CommunicationMessage message)
    {
        // A byte of 1 gives true; any other value gives false.
        this.FeatureData[FeatureSet.DloDls.Override].Rows.Add(message.Data[0] == 1);
        this.FeatureData[FeatureSet.DloDls.Switching].Rows.Add(message.Data[1] == 1);
    }
}
