using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using FeatureDloDls;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

public class FeatureDloDlsTests
{
    private const ushort Bank = 25344;
    private readonly IFeaturePlugin plugin = new FeatureDloDls.FeatureDloDls();
    private readonly MemoryBankBus bus = new MemoryBankBus();
    private readonly NetworkNode node = new NetworkNode();
    /// <summary>
    /// Collects the handler's error messages, where Program exits instead, so tests can assert that
    /// none or exactly one was raised.
    /// </summary>
    private readonly List<string> errors = new List<string>();

    // Joins the plug-in to the stand-in bus as the loading program does.
    private FeatureDataHandlerBase Connect(FeatureViewModel viewModel, params byte[] bank)
    {
        // The params array becomes the whole bank. Calling Connect with no bytes leaves an empty
        // bank, which only the tests that never read or write use.
        this.bus.SetMemoryBank(this.node, Bank, bank);
        var handler = this.plugin.GetDataHandler(viewModel);
        // The Script setter subscribes the handler to the script's ActionFinished. That
        // subscription is how a successful read gets copied from TempModel into Model, so it must
        // be set before ReadConfiguration.
        handler.Script = this.plugin.GetScript("Generic", this.bus);
        handler.ReadNode = this.node;
        handler.WriteNode = this.node;
        handler.ErrorMessage += (message, exception) => this.errors.Add(message);
        return handler;
    }

    [Fact]
    public void Plugin_GivesViewModelScriptAndDataHandler()
    {
        Assert.Equal("DloDls", this.plugin.FeatureId);
        var viewModel = Assert.IsType<DloDlsViewModel>(this.plugin.GetViewModel(1));
        Assert.False(viewModel.HasEnabled);
        Assert.False(viewModel.Override.Value);
        Assert.False(viewModel.Switching.Value);
        Assert.Equal("Override", viewModel.Override.Description);
        Assert.Equal("Switching", viewModel.Switching.Description);
        // The Generic script uses bank 25344 alone. Any other script id gives null.
        Assert.Equal(new List<ushort> { Bank }, this.plugin.GetScript("Generic", this.bus).UsedMemoryBanks());
        Assert.Null(this.plugin.GetScript("Other", this.bus));
        Assert.IsAssignableFrom<IFileDataHandler>(this.plugin.GetDataHandler(viewModel));
    }

    [Fact]
    public void ReadConfiguration_OnlyByteOneReadsAsTrue()
    {
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        // Offset 4 holds 1, so Override reads true. Offset 5 holds 2, and since only exactly 1
        // counts as true, Switching reads false.
        var handler = this.Connect(viewModel, 1, 1, 1, 1, 1, 2, 1, 1, 1);
        handler.ReadConfiguration();
        Assert.Empty(this.errors);
        Assert.True(viewModel.Override.Value);
        Assert.False(viewModel.Switching.Value);
    }

    [Fact]
    public void ReadConfiguration_PastBankEnd_RaisesErrorAndKeepsModel()
    {
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        // With only 5 bytes the bank is too short for the read. The test expects one error and
        // Override still false even though byte 4 is 1, so a failed read leaves the model as it
        // was.
        this.Connect(viewModel, 0, 0, 0, 0, 1).ReadConfiguration();
        Assert.Single(this.errors);
        Assert.False(viewModel.Override.Value);
    }

    [Fact]
    public void WriteConfiguration_WritesBytesAtOffsetFourAndLocksBankAgain()
    {
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        // The bus starts with every bank locked. The write must unlock the bank, put Override's 1
        // at offset 4 and Switching's 0 at offset 5, and lock it again.
        var handler = this.Connect(viewModel, new byte[9]);
        viewModel.Override.Value = true;
        handler.WriteConfiguration();
        Assert.Empty(this.errors);
        Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 0 }, this.bus.GetMemoryBank(this.node, Bank));
        Assert.True(this.bus.IsLocked(this.node, Bank));
        Assert.True(viewModel.Override.Value);
    }

    [Fact]
    public void GetFeatureData_GivesOneBoolTablePerOptionOrHeaderOnly()
    {
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        viewModel.Switching.Value = true;
        var handler = (IFileDataHandler)this.Connect(viewModel);
        Assert.True(handler.IsDataValidForSaving());
        var data = handler.GetFeatureData(true);
        Assert.Equal("DloDls", data.FeatureId);
        // The row value comes back boxed, so it is compared against the bool literal. Each option
        // gets a table named after it holding one row, while GetFeatureData(false) gives no items
        // at all.
        Assert.Equal(false, ((DataRow)Assert.Single(data.ItemData["Override"].FeatureData.Rows))["Override"]);
        Assert.Equal(true, ((DataRow)Assert.Single(data.ItemData["Switching"].FeatureData.Rows))["Switching"]);
        Assert.Empty(handler.GetFeatureData(false).ItemData);
    }

    [Fact]
    public void SetFeatureData_GivesNewViewModelThatCopiesIntoModel()
    {
        var saved = (DloDlsViewModel)this.plugin.GetViewModel(1);
        saved.Override.Value = true;
        var data = ((IFileDataHandler)this.Connect(saved)).GetFeatureData(true);
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        var handler = this.Connect(viewModel);
        // SetFeatureData hands back a separate view model and leaves the handler's Model alone.
        // The caller copies it in, as Program does.
        var loaded = ((IFileDataHandler)handler).SetFeatureData(data, true, true);
        Assert.NotSame(viewModel, loaded);
        handler.Model.Copy(loaded);
        Assert.True(viewModel.Override.Value);
        Assert.False(viewModel.Switching.Value);
    }

    [Fact]
    public void SetFeatureData_LackingAnOption_RaisesErrorAndGivesNull()
    {
        var handler = (IFileDataHandler)this.Connect(this.plugin.GetViewModel(1));
        var data = handler.GetFeatureData(true);
        // With the Switching table missing, loading fails with the formatted loading error and
        // returns null.
        data.ItemData.Remove("Switching");
        Assert.Null(handler.SetFeatureData(data, true, true));
        Assert.Equal("Error while loading the values of feature DloDls.", Assert.Single(this.errors));
    }

    [Fact]
    public void EqualsViewModelFromDevice_ComparesWithWhatDeviceHolds()
    {
        var viewModel = (DloDlsViewModel)this.plugin.GetViewModel(1);
        var fromDevice = this.plugin.GetViewModel(1);
        // Offset 5 is 1, so the device model has Switching true and Override false. The fresh
        // model differs in configuration, but HasEnabled is false on both sides, so comparing only
        // the enable switch matches.
        this.Connect(fromDevice, 0, 0, 0, 0, 0, 1, 0, 0, 0).ReadConfiguration();
        Assert.False(viewModel.EqualsViewModelFromDevice(fromDevice, false, true));
        Assert.True(viewModel.EqualsViewModelFromDevice(fromDevice, true, false));
        viewModel.Switching.Value = true;
        Assert.True(viewModel.EqualsViewModelFromDevice(fromDevice, false, true));
    }

    [Fact]
    public void CopyAndCompare_WithAnotherModelType_Throw()
    {
        var viewModel = this.plugin.GetViewModel(1);
        var other = new OtherViewModel();
        Assert.Throws<ArgumentException>(() => viewModel.Copy(other));
        Assert.Throws<ArgumentException>(() => viewModel.EqualsViewModelFromDevice(other, true, true));
    }

    /// <summary>
    /// A view model of another feature. Its InitializeParameterDictionary does nothing, so
    /// Parameters stays null, and Copy and compare are expected to throw ArgumentException for it.
    /// </summary>
    private class OtherViewModel : FeatureViewModel
    {
        public OtherViewModel() : base("Other", "Other", 1, null)
        {
        }

        public override void InitializeParameterDictionary()
        {
        }

        public override object Clone()
        {
            return new OtherViewModel();
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return false;
        }
    }
}
