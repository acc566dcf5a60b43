// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects.MachineObjects): the typed model objects of the trays:
// tray holders, rack and well plate types with their cavities, and the vial, liner and tip types. Lengths and
// offsets are in SI (metres). Each class has the Description its objects are made with.
using System;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.PalPlusObjects.MachineObjects
{
  /// <summary>
  /// A tray holder; its children are its slots, made with SlotDescription. A slot holds the references to its tray
  /// type and vial type.
  /// </summary>
  public class TrayContainer : ModelObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(TrayContainer));

    public static readonly MachineObjectDescriptionData SlotDescription = Describe("TraySlot", ("TrayType", typeof(MachineObjectReference)), ("VialType", typeof(MachineObjectReference)));

    public TrayContainer(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// What every rack and well plate type has.
  /// </summary>
  public abstract class TrayTypeObject : ModelObject
  {
    protected static readonly (string, Type)[] TrayTypeParameters = { ("CavityDiameter", typeof(double)), ("LengthX", typeof(double)), ("LengthY", typeof(double)) };

    protected static readonly (string, Type)[] RectangleParameters = TrayTypeParameters.Concat(new[]
    {
      ("Columns", typeof(int)), ("Rows", typeof(int)), ("TotalColumnLengthX", typeof(double)), ("TotalRowLengthY", typeof(double)),
      ("IndexingOrientation", typeof(int)), ("FirstSampleOffset", typeof(Vector))
    }).ToArray();

    protected TrayTypeObject(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<double> CavityDiameter => this.Parameter<double>(nameof(this.CavityDiameter));

    public TypedParameter<double> LengthX => this.Parameter<double>(nameof(this.LengthX));

    public TypedParameter<double> LengthY => this.Parameter<double>(nameof(this.LengthY));
  }

  /// <summary>
  /// A tray type whose cavities form a grid of Columns by Rows, TotalColumnLengthX and TotalRowLengthY apart from the
  /// first to the last, starting at FirstSampleOffset. IndexingOrientation is one of IndexingOrientation's values.
  /// </summary>
  public abstract class RectangleTrayTypeObject : TrayTypeObject
  {
    protected RectangleTrayTypeObject(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<int> Columns => this.Parameter<int>(nameof(this.Columns));

    public TypedParameter<int> Rows => this.Parameter<int>(nameof(this.Rows));

    public TypedParameter<double> TotalColumnLengthX => this.Parameter<double>(nameof(this.TotalColumnLengthX));

    public TypedParameter<double> TotalRowLengthY => this.Parameter<double>(nameof(this.TotalRowLengthY));

    public TypedParameter<int> IndexingOrientation => this.Parameter<int>(nameof(this.IndexingOrientation));

    public TypedParameter<Vector> FirstSampleOffset => this.Parameter<Vector>(nameof(this.FirstSampleOffset));
  }

  /// <summary>
  /// A rack spanning SlotSpan slots; AlternateSampleOffset places its staggered rows or columns.
  /// </summary>
  public class RackTypeRectangle : RectangleTrayTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(RackTypeRectangle), RectangleParameters.Concat(new[] { ("SlotSpan", typeof(int)), ("AlternateSampleOffset", typeof(Vector)) }).ToArray());

    public RackTypeRectangle(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<int> SlotSpan => this.Parameter<int>(nameof(this.SlotSpan));

    public TypedParameter<Vector> AlternateSampleOffset => this.Parameter<Vector>(nameof(this.AlternateSampleOffset));
  }

  public class WellPlateTypeRectangle : RectangleTrayTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(WellPlateTypeRectangle), RectangleParameters);

    public WellPlateTypeRectangle(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// A rack whose cavities are its children, made with RackCavity.Description.
  /// </summary>
  public class RackTypeCustom : TrayTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(RackTypeCustom), TrayTypeParameters);

    public RackTypeCustom(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// A well plate whose cavities are its children, made with WellPlateCavity.Description.
  /// </summary>
  public class WellPlateTypeCustom : TrayTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(WellPlateTypeCustom), TrayTypeParameters);

    public WellPlateTypeCustom(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// A cavity of a custom tray type: its index and the offset of its centre.
  /// </summary>
  public abstract class CavityObject : ModelObject
  {
    protected static readonly (string, Type)[] CavityParameters = { ("Index", typeof(int)), ("Offset", typeof(Vector)) };

    protected CavityObject(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<int> Index => this.Parameter<int>(nameof(this.Index));

    public TypedParameter<Vector> Offset => this.Parameter<Vector>(nameof(this.Offset));
  }

  public class RackCavity : CavityObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(RackCavity), CavityParameters);

    public RackCavity(MachineObjectData source)
      : base(source)
    {
    }
  }

  public class WellPlateCavity : CavityObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(WellPlateCavity), CavityParameters);

    public WellPlateCavity(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// What vial and liner types have: the diameter of the item.
  /// </summary>
  public abstract class RackItemTypeObject : ModelObject
  {
    protected RackItemTypeObject(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<double> Diameter => this.Parameter<double>(nameof(this.Diameter));
  }

  public class VialType : RackItemTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(VialType), ("Diameter", typeof(double)));

    public VialType(MachineObjectData source)
      : base(source)
    {
    }
  }

  public class LinerType : RackItemTypeObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(LinerType), ("Diameter", typeof(double)));

    public LinerType(MachineObjectData source)
      : base(source)
    {
    }
  }

  /// <summary>
  /// A tip type; RequiredRack, when set, is the only rack type it fits.
  /// </summary>
  public class TipType : ModelObject
  {
    public static readonly MachineObjectDescriptionData Description = Describe(nameof(TipType), ("RequiredRack", typeof(MachineObjectReference)));

    public TipType(MachineObjectData source)
      : base(source)
    {
    }

    public TypedParameter<MachineObjectReference> RequiredRack => this.Parameter<MachineObjectReference>(nameof(this.RequiredRack));
  }
}
