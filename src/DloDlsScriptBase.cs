/*
 * Shared script base for the Dlo/Dls flags: it owns one single-column bool table per flag, which a
 * subclass's read callback fills, and it queues reads and writes under the Values name that the
 * data handler listens for.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using System.Data;
using NetworkLayout;
using Utility;

internal abstract class DloDlsScriptBase : FeatureScript
{
    protected DloDlsScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var overrideTable = new DataTable(FeatureSet.DloDls.Override);
        overrideTable.Columns.Add(FeatureSet.DloDls.Override, typeof(bool));
        this.FeatureData.Add(FeatureSet.DloDls.Override, overrideTable);

        var switchingTable = new DataTable(FeatureSet.DloDls.Switching);
        switchingTable.Columns.Add(FeatureSet.DloDls.Switching, typeof(bool));
        this.FeatureData.Add(FeatureSet.DloDls.Switching, switchingTable);
    }

    protected abstract void ReadValuesFromNode(NetworkNode node);

    protected abstract void WriteNode(byte[] data, NetworkNode node);

    internal void QueueNodeRead(NetworkNode node)
    {
        // The tables are cleared first so that the next reply becomes row 0, which the data
        // handler reads, rather than a row left over from an earlier read.
        FeatureData[FeatureSet.DloDls.Switching].Clear();
        FeatureData[FeatureSet.DloDls.Override].Clear();

        QueueAction(() => this.ReadValuesFromNode(node), FeatureSet.DloDls.Values, ReadWriteStatus.Successful, node);
    }

    internal void QueueNodeWrite(byte[] data, NetworkNode node)
    {
        // Writes report WriteSuccessful, while reads report Successful.
        QueueAction(() => this.WriteNode(data, node), FeatureSet.DloDls.Values, ReadWriteStatus.WriteSuccessful, node);
    }
}
