// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): an object of the instrument model.
using System;
using System.Collections.Generic;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.PalPlusApi
{
  public interface IMachineObjectData
  {
    Guid ObjectId { get; }
    string Name { get; }
    string DescriptionName { get; }
    IMachineObjectDescriptionData MachineObjectDescription { get; }
    IMachineObjectDescriptionData DescriptionContainer { get; }
    IEnumerable<IParameter> Parameters { get; }
    IMachineObjectData Parent { get; }
    IEnumerable<IMachineObjectData> Children { get; }
    IParameter GetParameter(string parameterName);
    T GetValue<T>(string parameterName);
    bool TryGetValue<T>(string parameterName, out T value);
    Quantity GetQuantity(string parameterName);
    bool TryGetQuantity(string parameterName, out Quantity value);
    MachineObjectReference GetReference();
    T ToModelObject<T>() where T : MachineObjectData;
  }
}
