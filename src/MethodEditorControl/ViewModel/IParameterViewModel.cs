namespace Telbezo.Palplus.Integration.Controls.MethodEditorControl.ViewModel
{
  using System;

  using Telbezo.Palplus.Base.ParameterFramework;

  /// <summary>
  /// Interface IParameterViewModel
  /// </summary>
  public interface IParameterViewModel
  {
    /// <summary>
    /// Occurs when [request parameter validation].
    /// </summary>
    event EventHandler RequestParameterValidation;

    /// <summary>
    /// Occurs when [parameter value changed].
    /// </summary>
    event EventHandler<ParameterValueChangedEventArgs> ParameterValueChanged;

    /// <summary>
    /// Gets the parameter description.
    /// </summary>
    /// <value>The parameter description.</value>
    IParameterDescription ParameterDescription { get; }

    /// <summary>
    /// Gets or sets the display name.
    /// </summary>
    /// <value>The display name.</value>
    string DisplayName { get; set; }

    /// <summary>
    /// Gets or sets the parameter tool tip.
    /// </summary>
    /// <value>The parameter tool tip.</value>
    string ParameterToolTip { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
    bool IsReadOnly { get; }

    /// <summary>
    /// These three flags let a view hide an entry's tooltip, default and bounds separately.
    /// </summary>
    bool IsToolTipHidden { get; }

    bool IsDefaultHidden { get; }

    bool IsBoundsHidden { get; }

    /// <summary>
    /// Gets or sets the method group item.
    /// </summary>
    /// <value>The method group item.</value>
    MethodGroupItemViewModel MethodGroupItem { get; set; }

    /// <summary>
    /// Gets the index of the parameter group.
    /// </summary>
    /// <value>The index of the parameter group.</value>
    int ParameterGroupIndex { get; }

    /// <summary>
    /// Gets the group label.
    /// </summary>
    /// <value>The group label.</value>
    string GroupLabel { get; }

    /// <summary>
    /// Gets a value indicating whether this instance is dirty.
    /// </summary>
    /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
    bool IsDirty { get; }

    /// <summary>
    /// Sets the initial value.
    /// </summary>
    /// <param name="initialValue">The initial value.</param>
    void SetInitialValue(object initialValue);

    /// <summary>
    /// The interface sets no call order between EvaluateValue, SetInitialValue, SetToDefault and
    /// GetValue.
    /// </summary>
    void EvaluateValue();

    /// <summary>
    /// Sets to default.
    /// </summary>
    void SetToDefault();

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    object GetValue();

    /// <summary>
    /// Checks the input value.
    /// </summary>
    /// <returns><c>true</c> if the input value is valid, <c>false</c> otherwise</returns>
    bool CheckInputValue();
  }
}
