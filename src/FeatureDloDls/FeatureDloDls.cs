/*
 * Plugs the Dlo/Dls feature into the host by creating its device script, its view model holding
 * the Override and Switching flags, and the data handler that moves those flags between the view
 * model, file data and the device.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDloDls
{
    /// <summary>
    /// The Dlo/Dls feature class
    /// </summary>
    public class FeatureDloDls : IFeaturePlugin
    {
        #region Properties

        ///<inheritdoc />
        public string FeatureId
        {
            get { return FeatureSet.DloDls.FeatureId; }
        }

        #endregion // Properties
        #region Functions
        ///<inheritdoc />
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the "Generic" id yields a script; any other id returns null.
            switch (scriptId)
            {
                case ("Generic"):
                    return new DloDlsDeviceScript(commManager);
                default:
                    return null;
            }
        }

        ///<inheritdoc />
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special parameter arguments are not used; the id and
            // name always come from FeatureSet.
            return new DloDlsViewModel(FeatureSet.DloDls.FeatureId, FeatureSet.DloDls.ShortName, featureVersion, null);
        }

        ///<inheritdoc />
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {

        }

        ///<inheritdoc />
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast passes null when the view model is not a DloDlsViewModel.
            return new DloDlsDataHandler(viewModel as DloDlsViewModel);
        }


        #endregion
    }
}
