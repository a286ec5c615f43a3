// Stand-in for the loading program's FeatureGenerics.ViewModel: parameters and the feature view model base.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// A named value of a feature, reachable untyped for copy and compare
    /// </summary>
    public abstract class Parameter
    {
        protected Parameter(string name, string description)
        {
            this.Name = name;
            this.Description = description;
        }

        public string Name { get; }
        public string Description { get; }
        public abstract object UntypedValue { get; set; }

        public event Action ValueChanged;

        protected void InvokeValueChanged()
        {
            this.ValueChanged?.Invoke();
        }
    }

    public class Parameter<T> : Parameter
    {
        private T value;

        public Parameter(string name, string description) : base(name, description)
        {
        }

        public T Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                this.InvokeValueChanged();
            }
        }

        public override object UntypedValue
        {
            get { return this.Value; }
            set { this.Value = (T)value; }
        }
    }

    /// <summary>
    /// Base of a feature's view model: its identity, enable switch and parameters
    /// </summary>
    public abstract class FeatureViewModel
    {
        private bool eventsSuspended;

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            this.FeatureId = featureId;
            this.ReadableName = readableName;
            this.FeatureVersion = featureVersion;
            this.FeatureIdExtension = featureIdExtension;
        }

        public string FeatureId { get; }
        public string ReadableName { get; }
        public int FeatureVersion { get; }
        public int? FeatureIdExtension { get; }
        public Dictionary<string, Parameter> Parameters { get; protected set; }
        public bool HasEnabled { get; set; }
        public bool IsValid { get; private set; } = true;

        /// <summary>
        /// Raised on a change; true when a parameter's value changed
        /// </summary>
        public event Action<bool> ViewModelChanged;

        public abstract void InitializeParameterDictionary();

        public abstract object Clone();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        public virtual void Copy(FeatureViewModel model)
        {
            this.HasEnabled = model.HasEnabled;
            foreach (var parameter in this.Parameters)
                parameter.Value.UntypedValue = model.Parameters[parameter.Key].UntypedValue;
        }

        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (compareEnable && this.HasEnabled != other.HasEnabled)
                return false;
            return !compareConfiguration || this.Parameters.All(parameter =>
                Equals(parameter.Value.UntypedValue, other.Parameters[parameter.Key].UntypedValue));
        }

        public void Validate()
        {
            this.IsValid = this.Parameters.Values.All(parameter => parameter.UntypedValue != null);
        }

        protected void InvokeViewModelChanged(bool valueChanged)
        {
            if (!this.eventsSuspended)
                this.ViewModelChanged?.Invoke(valueChanged);
        }

        public void SuspendEvents()
        {
            this.eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            this.eventsSuspended = false;
        }

        protected void SubscribeEvents()
        {
            foreach (var parameter in this.Parameters.Values)
                parameter.ValueChanged += this.OnParameterValueChanged;
        }

        protected void UnsubscribeEvents()
        {
            foreach (var parameter in this.Parameters.Values)
                parameter.ValueChanged -= this.OnParameterValueChanged;
        }

        private void OnParameterValueChanged()
        {
            this.InvokeViewModelChanged(true);
        }
    }
}
