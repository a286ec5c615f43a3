using System.Data;
using System.Linq;
using CommLayer;
using FeatureDloDls;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Bridges the two-option view model with configuration files and with device reads and writes; the
/// Override and Switching item names serve as both dictionary keys and table column names.
/// </summary>
internal class DloDlsDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="viewModel">View model</param>
    public DloDlsDataHandler(FeatureViewModel viewModel)
         : base(viewModel, FeatureSet.DloDls)
    {
    }


    #region Properties
    /// <summary>
    /// Get the actual model as type specific inheritants
    /// </summary>
    private DloDlsViewModelData Model
    {
        get { return (DloDlsViewModelData)base.Model; }
    }

    /// <summary>
    /// Get the temporary model as type specific inheritants
    /// </summary>
    private DloDlsViewModelData TempModel
    {
        get { return (DloDlsViewModelData)base.TempModel; }
    }

    #endregion
    #region Functions
    ///<inheritdoc />
    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    /// <summary>
    /// Set the parameter values to the view model
    /// </summary>
    /// <param name="data">Feature parameters with values</param>
    /// <param name="allowLoadingEnabled">Allow to set enable/disable</param>
    /// <param name="allowLoadingConfiguration">Allow to set the configuration values</param>
    /// <returns>New instance of the feature view model</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // Both items must be present, because the indexers below would throw on a missing key.
        if (!IsValidFeatureData(data))
        {
            InvokeErrorMessage(
                string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues,
                    this.FeatureId), null);
            return null;
        }

        // Works on a clone so a rejected or partial load never touches the live model; the caller
        // receives the new instance.
        var viewModel = (DloDlsViewModelData) this.Model.Clone();

        if (allowLoadingConfiguration)
        {
            // Events stay suspended while both values are set, and the finally block resumes them
            // even if a cast or row access throws.
            viewModel.SuspendEvents();
            try
            {
                FeatureItemData tempData = data.ItemData[FeatureSet.DloDls.Override];
                // Expects at least one row and a bool cell; an empty table or a null cell throws
                // here.
                viewModel.Override.Value = (bool) tempData.FeatureData.Rows[0][FeatureSet.DloDls.Override];
                tempData = data.ItemData[FeatureSet.DloDls.Switching];
                viewModel.Switching.Value = (bool) tempData.FeatureData.Rows[0][FeatureSet.DloDls.Switching];
            }
            finally
            {
                viewModel.ResumeEvents();
            }
        }

        // Validation runs even when configuration loading is skipped, so the returned model always
        // carries a current valid state.
        viewModel.Validate();

        return viewModel;
    }
    /// <inheritdoc/>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData fileData = new FeatureData(this.FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);


        // An invalid model still yields a FeatureData header with id, extension and version but no
        // items, so callers get a non-null but empty result.
        if (!Model.IsValid)
        {
            InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId), null);
            return fileData;
        }

        // When saving is not allowed, only the header is returned; each item is a one-row,
        // one-column table named after its key.
        if (allowSaving)
        {
            DataTable dataOverride = new DataTable(FeatureSet.DloDls.Override);
            dataOverride.Columns.Add(FeatureSet.DloDls.Override, typeof(bool));
            dataOverride.Rows.Add(Model.Override.Value);
            FeatureItemData itemOverride = new FeatureItemData() { ItemName = FeatureSet.DloDls.Override, FeatureData = dataOverride};
            fileData.ItemData.Add(itemOverride.ItemName, itemOverride);

            DataTable dataSwitching = new DataTable(FeatureSet.DloDls.Switching);
            dataSwitching.Columns.Add(FeatureSet.DloDls.Switching, typeof(bool));
            dataSwitching.Rows.Add(Model.Switching.Value);
            FeatureItemData itemSwitching = new FeatureItemData() { ItemName = FeatureSet.DloDls.Switching, FeatureData = dataSwitching};
            fileData.ItemData.Add(itemSwitching.ItemName, itemSwitching);

        }
        return fileData;
    }

    /// <summary>
    /// Get notification that the feature data has arrived from device
    /// </summary>
    /// <param name="featureName">Name of the feature for which the data has arrived</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the combined Values notification carries these two tables; other feature names are
        // ignored.
        if (featureName == FeatureSet.DloDls.Values)
        {
            DataTable tbl = Script.GetData(FeatureSet.DloDls.Override);
            // Row 0 exists only after the script's read callback has added it; the tables are
            // cleared before each read.
            TempModel.Override.Value = tbl.Rows[0].Field<bool>(FeatureSet.DloDls.Override);

            tbl = Script.GetData(FeatureSet.DloDls.Switching);
            TempModel.Switching.Value = tbl.Rows[0].Field<bool>(FeatureSet.DloDls.Switching);
        }
    }

    /// <summary>
    /// Reads the configuration from both sides
    /// </summary>
    public override void ReadConfiguration()
    {
        var script = (DloDlsDeviceScript)Script;
        ExecuteReadWriteFunction(() => script.QueueNodeRead(ReadNode), FeatureSet.DloDls.Values);
    }

    /// <summary>
    /// Writes the configuration to the both sides
    /// </summary>
    public override void WriteConfiguration()
    {
        var script = (DloDlsDeviceScript)Script;
        // Byte order must match the device script: override first, then switching.
        var data = new byte[] { Conversion.ToByte(Model.Override.Value), Conversion.ToByte(Model.Switching.Value) };
        ExecuteReadWriteFunction(() => script.QueueNodeWrite(data, WriteNode), FeatureSet.DloDls.Values);
    }
    private static bool IsValidFeatureData(FeatureData data)
    {
        return data.ItemData.ContainsKey(FeatureSet.DloDls.Override) &&
               data.ItemData.ContainsKey(FeatureSet.DloDls.Switching);
    }

    #endregion

}
