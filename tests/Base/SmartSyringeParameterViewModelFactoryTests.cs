/*
 * Tests SmartSyringeParameterViewModelFactory, which turns a Parameter and its
 * ParameterDescription into a typed entry view model. The internal Create and StatusDescription
 * helpers are shared with ParameterEntryTests. The tests cover which entry type a description
 * yields and how object references are shown. They also cover names and tooltips from resources
 * with fallback, visibility, group-dependent sort indexes, the temperature flag, null arguments,
 * and the error and validation request raised by bad input.
 */
using System;
using System.Linq;
using System.Threading;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Base.Interface;
using Telbezo.Palplus.Integration.Controls.Base.Parameter;
using Xunit;

namespace PalPlusControls.Tests.Base
{
  public class SmartSyringeParameterViewModelFactoryTests
  {
    /// <summary>
    /// The description name of the owning object, passed on every Create call.
    /// </summary>
    private const string Smart = "SmartSyringeDescription";

    /// <summary>
    /// Wraps the value in a Parameter built from the same description that is handed to the
    /// factory, so the two always agree. The group defaults to Details.
    /// </summary>
    internal static ISmartSyringeParameter Create(ParameterDescription description, object value, SmartSyringeGroupEnumeration group = SmartSyringeGroupEnumeration.Details)
    {
      return new SmartSyringeParameterViewModelFactory().Create(Smart, new Parameter(description, value), description, group);
    }

    internal static ParameterDescription StatusDescription(string name = "SyringeStatus")
    {
      // Statuses numbered 0 to 3. These names and numbers are what the transition and default
      // tests in ParameterEntryTests rely on.
      var options = new EnumerationValues();
      options.Add("New", 0);
      options.Add("InUse", 1);
      options.Add("Retired", 2);
      options.Add("Unknown", 3);
      return new ParameterDescription(name, typeof(int)) { EnumValues = options };
    }

    [Fact]
    public void EntryTypeFollowsTheDescription()
    {
      // Enumeration values take precedence over the int type. A Vector with a unit gives a Double
      // entry even when its value is null.
      Assert.IsType<EnumerationSyringeParameterViewModel>(Create(StatusDescription(), 1));
      Assert.IsType<DoubleSyringeParameterViewModel>(Create(new ParameterDescription("Offset", typeof(Vector)) { Unit = UnitPool.GetUnit("mm") }, null));
      // A double with a unit gives a Quantity entry; without a unit it gives a Double entry.
      Assert.IsType<QuantitySyringeParameterViewModel>(Create(new ParameterDescription("SyringeVolume", typeof(double)) { Unit = UnitPool.GetUnit("µL") }, 1e-8));
      Assert.IsType<IntegerSyringeParameterViewModel>(Create(new ParameterDescription("ExpiryDuration", typeof(int)), 30));
      Assert.IsType<BooleanSyringeParameterViewModel>(Create(new ParameterDescription("IsHeated", typeof(bool)), true));
      Assert.IsType<DoubleSyringeParameterViewModel>(Create(new ParameterDescription("Ratio", typeof(double)), 0.5));
      Assert.IsType<StringSyringeParameterViewModel>(Create(new ParameterDescription("UserDescription1", typeof(string)), "lab 3"));
    }

    [Fact]
    public void ObjectReferenceIsShownByItsNameOrNone()
    {
      var description = new ParameterDescription("Tray", typeof(MachineObjectReference));

      // A set reference is shown by its name; a null reference is shown as the text "None".
      var set = Create(description, new MachineObjectReference(Guid.NewGuid(), "Tray1"));
      var unset = Create(description, null);

      Assert.IsType<StringSyringeParameterViewModel>(set);
      Assert.Equal("Tray1", set.ParameterValue);
      Assert.Equal("None", unset.ParameterValue);
    }

    [Fact]
    public void NamesAndToolTipsComeFromTheResourcesWithFallback()
    {
      // MaximumStrokesCount has resource texts. NotInResources falls back to its raw name and an
      // empty tooltip.
      var translated = Create(new ParameterDescription("MaximumStrokesCount", typeof(int)), 100);
      var untranslated = Create(new ParameterDescription("NotInResources", typeof(int)), 1);

      Assert.Equal("Maximum Strokes", translated.DisplayName);
      Assert.Equal("Strokes allowed before the syringe is due for exchange.", translated.ToolTip);
      Assert.Equal("NotInResources", untranslated.DisplayName);
      Assert.Equal(string.Empty, untranslated.ToolTip);
    }

    [Fact]
    public void VisibleNeedsBasicAndReadOrWriteAccess()
    {
      // Local helper: varies only visibility and access level.
      ParameterDescription Describe(ParameterVisibility visibility, ParameterAccessLevel access) =>
        new ParameterDescription("Count", typeof(int)) { Visibility = visibility, AccessLevel = access };

      // Basic visibility with either ReadWrite or ReadOnly access is visible. Access None, or
      // visibility None, hides the entry.
      Assert.True(Create(Describe(ParameterVisibility.Basic, ParameterAccessLevel.ReadWrite), 1).IsVisible);
      Assert.True(Create(Describe(ParameterVisibility.Basic, ParameterAccessLevel.ReadOnly), 1).IsVisible);
      Assert.False(Create(Describe(ParameterVisibility.Basic, ParameterAccessLevel.None), 1).IsVisible);
      Assert.False(Create(Describe(ParameterVisibility.None, ParameterAccessLevel.ReadWrite), 1).IsVisible);
    }

    [Fact]
    public void SortBecomesTheIndexOfTheChosenGroup()
    {
      // Sort 7 goes only into the index of the chosen group, and the other index stays 0. With
      // All, both indexes stay 0.
      var description = new ParameterDescription("Count", typeof(int)) { Sort = 7 };

      var details = Create(description, 1, SmartSyringeGroupEnumeration.Details);
      var general = Create(description, 1, SmartSyringeGroupEnumeration.General);
      var all = Create(description, 1, SmartSyringeGroupEnumeration.All);

      Assert.Equal((7, 0), (details.DetailsIndex, details.GeneralIndex));
      Assert.Equal((0, 7), (general.DetailsIndex, general.GeneralIndex));
      Assert.Equal((0, 0), (all.DetailsIndex, all.GeneralIndex));
      Assert.Equal(SmartSyringeGroupEnumeration.All, all.Group);
    }

    [Fact]
    public void OnlyTheFourTemperatureTextsAreFlagged()
    {
      Assert.True(Create(new ParameterDescription("TempBetween50_100", typeof(string)), "2 h").IsTemperatureParameter);
      // A lowercase spelling of a temperature parameter name is not flagged.
      Assert.False(Create(new ParameterDescription("tempbelow50", typeof(string)), "2 h").IsTemperatureParameter);
    }

    [Fact]
    public void NullParameterOrDescriptionThrows()
    {
      var description = new ParameterDescription("Count", typeof(int));
      var factory = new SmartSyringeParameterViewModelFactory();

      // A null parameter and a null description each throw ArgumentNullException.
      Assert.Throws<ArgumentNullException>(() => factory.Create(Smart, null, description, SmartSyringeGroupEnumeration.General));
      Assert.Throws<ArgumentNullException>(() => factory.Create(Smart, new Parameter(description, 1), null, SmartSyringeGroupEnumeration.General));
    }

    [Fact]
    public void BadInputSetsErrorAndRequestsValidation()
    {
      // The entry starts valid with "12", so the error indexer returns an empty string for
      // ParameterValue.
      var entry = Create(new ParameterDescription("ExpiryDuration", typeof(int)), "12");
      // The event may be raised off the test thread. The reset event lets the test wait for it,
      // with the wait capped at five seconds.
      var requested = new ManualResetEventSlim();
      entry.RequestParameterValidation += (s, e) => requested.Set();

      Assert.Equal(string.Empty, entry["ParameterValue"]);
      // "12a" is not all digits. The error text appears on both the indexer and Error, and the
      // entry asks its owner to validate.
      entry.ParameterValue = "12a";

      Assert.Equal("Value Out of Range", entry["ParameterValue"]);
      Assert.Equal("Value Out of Range", entry.Error);
      Assert.True(requested.Wait(TimeSpan.FromSeconds(5)));
    }
  }
}
