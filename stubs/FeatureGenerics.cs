// Stand-in for the loading program's FeatureGenerics library: the plug-in interfaces, the script base that
// reaches the bus, the data handler base and the configuration file data.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics
{
    public static class FeatureGenericStrings
    {
        public const string DataHandler_Error_WhileLoadingFeatureValues = "Error while loading the values of feature {0}.";
        public const string DataHandler_Error_FeatureDataIsInvalid = "The data of feature {0} is invalid.";
    }
}

namespace FeatureGenerics.Interfaces
{
    public interface IFeatures
    {
        string FeatureId { get; }
    }

    /// <summary>
    /// What the loading program asks of a feature plug-in
    /// </summary>
    public interface IFeaturePlugin
    {
        string FeatureId { get; }
        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);
        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null);
        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);
        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null);
    }
}

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Reads and writes a feature's memory banks through the bus and reports each finished action
    /// </summary>
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager commManager;

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
        }

        public Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        /// <summary>
        /// Raised with the feature name and status once a queued action has run
        /// </summary>
        public event Action<string, ReadWriteStatus> ActionFinished;

        public DataTable GetData(string name)
        {
            return this.FeatureData[name];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            // The stand-in bus answers at once, so the action runs now.
            action();
            this.ActionFinished?.Invoke(featureName, status);
        }

        protected void ReadMemoryBank(ushort bank, int offset, int length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(this.commManager.ReadMemoryBank(node, bank, offset, length));
        }

        protected void WriteMemoryBank(ushort bank, int offset, byte[] data, NetworkNode node)
        {
            this.commManager.WriteMemoryBank(node, bank, offset, data);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            this.commManager.UnlockMemoryBank(node, bank);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            this.commManager.LockMemoryBank(node, bank);
        }
    }
}

namespace FeatureGenerics.DataHandler
{
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
        FeatureData GetFeatureData(bool allowSaving);
    }

    /// <summary>
    /// A feature's part of a configuration file
    /// </summary>
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            this.FeatureId = featureId;
            this.FeatureIdExtension = featureIdExtension;
            this.FeatureVersion = featureVersion;
        }

        public string FeatureId { get; }
        public int? FeatureIdExtension { get; }
        public int FeatureVersion { get; }
        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }
        public DataTable FeatureData { get; set; }
    }

    /// <summary>
    /// Joins a feature's view model with its script: a successful read is handed to
    /// HandleFeatureDataReceived and then copied from TempModel into Model
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        private FeatureScript script;

        protected FeatureDataHandlerBase(FeatureViewModel model, IFeatures featureSet)
        {
            this.Model = model;
            this.TempModel = (FeatureViewModel)model.Clone();
            this.FeatureId = featureSet.FeatureId;
        }

        public FeatureViewModel Model { get; }
        public FeatureViewModel TempModel { get; }
        public string FeatureId { get; }
        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }

        public FeatureScript Script
        {
            get { return this.script; }
            set
            {
                if (this.script != null)
                    this.script.ActionFinished -= this.OnActionFinished;
                this.script = value;
                if (this.script != null)
                    this.script.ActionFinished += this.OnActionFinished;
            }
        }

        /// <summary>
        /// Raised with a message and the exception behind it, if any
        /// </summary>
        public event Action<string, Exception> ErrorMessage;

        protected void InvokeErrorMessage(string message, Exception exception)
        {
            this.ErrorMessage?.Invoke(message, exception);
        }

        protected void ExecuteReadWriteFunction(Action function, string featureName)
        {
            try
            {
                function();
            }
            catch (Exception exception)
            {
                this.InvokeErrorMessage(this.FeatureId + " " + featureName + ": " + exception.Message, exception);
            }
        }

        public virtual void HandleFeatureDataReceived(string featureName)
        {
        }

        public abstract void ReadConfiguration();

        public abstract void WriteConfiguration();

        private void OnActionFinished(string featureName, ReadWriteStatus status)
        {
            if (status != ReadWriteStatus.Successful)
                return;
            this.HandleFeatureDataReceived(featureName);
            this.Model.Copy(this.TempModel);
        }
    }
}
