using System;
using System.Collections.Generic;

using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDloDls
{
	/// <summary>
	/// Feature view model data
	/// </summary>
	public sealed class DloDlsViewModel : DloDlsViewModelData
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="featureId">Id of the feature</param>
		/// <param name="readableName">Name that should be visualized on the UI</param>
		/// <param name="featureVersion">Version of the feature</param>
		/// /// <param name="featureIdExtension">Id extension for the feature</param>
		public DloDlsViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// Only the sealed leaf class subscribes to events; clones made by the data base class
			// do not.
			this.SubscribeEvents();
		}

		///<inheritdoc />
		public override void Copy(FeatureViewModel model)
		{
			// Events are detached during the copy so the per-parameter changes raise no
			// notifications; the data class's Copy raises the one change notification.
			this.UnsubscribeEvents();
			base.Copy(model);
			this.SubscribeEvents();
		}
	}

	/// <summary>
	/// Base class for the Feature view model data
	/// Contains the data
	/// </summary>
	public class DloDlsViewModelData : FeatureViewModel
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="featureId">Id of the feature</param>
		/// <param name="readableName">Name that should be visualized on the UI</param>
		/// <param name="featureVersion">Version of the feature</param>
		/// /// <param name="featureIdExtension">Id extension for the feature</param>
		public DloDlsViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// The dictionary must exist before Prepare casts its entries.
			this.InitializeParameterDictionary();
			this.Prepare();
		}

		/// <summary>
		/// Clone constructor
		/// </summary>
		/// <param name="model">Source model to clone from</param>
		public DloDlsViewModelData(DloDlsViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			this.InitializeParameterDictionary();
			// The clone constructor copies values from the source and skips Prepare's defaults.
			base.Copy(model);
		}
		/// <summary>
		/// Defaults: no enable switch for this feature, and both options off.
		/// </summary>
		private void Prepare()
		{
			this.HasEnabled = false;
			((Parameter<bool>)this.Parameters[FeatureSet.DloDls.Override]).Value = false;
			((Parameter<bool>)this.Parameters[FeatureSet.DloDls.Switching]).Value = false;
		}

		/// <summary>
		/// Get the Override parameter
		/// </summary>
		public Parameter<bool> Override
		{
			get { return (Parameter<bool>)Parameters[FeatureSet.DloDls.Override]; }
		}

		/// <summary>
		/// Get the Switching parameter
		/// </summary>
		public Parameter<bool> Switching
		{
			get { return (Parameter<bool>)Parameters[FeatureSet.DloDls.Switching]; }
		}

		///<inheritdoc/>
		public override object Clone()
		{
			// Returns the data class, not DloDlsViewModel, so a clone carries no event
			// subscriptions.
			return new DloDlsViewModelData(this);
		}

		///<inheritdoc/>
		public override void Copy(FeatureViewModel model)
		{
			var viewModelData = model as DloDlsViewModelData;
			// Only models of this type can be copied; any other type throws.
			if (viewModelData == null)
				throw new ArgumentException(Errors.CastException);

			base.Copy(model);
			this.InvokeViewModelChanged(false);
		}
		
		///<inheritdoc/>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			var castedModel = other as DloDlsViewModelData;
			// Comparison against a different model type throws instead of returning false.
			if (castedModel == null)
			{
				throw new ArgumentException(Errors.CastException);
			}

			return this.EqualsWithParams(castedModel, compareEnable, compareConfiguration);
		}

		///<inheritdoc />
		public sealed override void InitializeParameterDictionary()
		{
			// Keys and parameter names are the same constants the data handler and script use for
			// tables.
			this.Parameters = new Dictionary<string, Parameter>
			{
				{FeatureSet.DloDls.Override, new Parameter<bool>(FeatureSet.DloDls.Override, Strings.OverrideDescription)},
				{FeatureSet.DloDls.Switching, new Parameter<bool>(FeatureSet.DloDls.Switching, Strings.SwitchingDescription)}
			};
		}
	}
}
