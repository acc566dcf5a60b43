/*
 * Tests the parameter entries that the smart-syringe factory builds, using the Create and
 * StatusDescription helpers imported statically from the factory tests. Each test builds a
 * ParameterDescription and wraps a value in an entry. It then changes ParameterValue or calls
 * SetInitialValue, and reads CheckInputValue, GetValue or the offered options. The tests cover
 * digit checks, inclusive bounds, booleans, quantities in the description's unit, enumeration
 * defaults and the syringe status options.
 */
using System;
using System.Linq;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.Integration.Controls.Base.Parameter;
using Xunit;
using static PalPlusControls.Tests.Base.SmartSyringeParameterViewModelFactoryTests;

namespace PalPlusControls.Tests.Base
{
  public class ParameterEntryTests
  {
    [Fact]
    public void IntegerInputMustBeDigits()
    {
      var entry = Create(new ParameterDescription("ExpiryDuration", typeof(int)), "30");
      Assert.True(entry.CheckInputValue());

      // "-3" parses as an int, and no MinValue is set, yet the check rejects it. The check looks
      // at the characters of the text, not at its range.
      entry.ParameterValue = "-3";
      Assert.False(entry.CheckInputValue());

      // A null value fails the check instead of throwing.
      entry.ParameterValue = null;
      Assert.False(entry.CheckInputValue());
    }

    [Fact]
    public void IntegerValueIsCheckedAgainstInclusiveBounds()
    {
      var entry = Create(new ParameterDescription("ExpiryDuration", typeof(int)) { MinValue = 1, MaxValue = 10 }, "10");
      // 10 equals MaxValue and is accepted, so the upper bound is inclusive.
      Assert.Equal(10, entry.GetValue());

      // Both a value one past the bound and non-numeric text come out of GetValue as
      // InvalidCastException. No separate range exception is raised.
      entry.ParameterValue = "11";
      Assert.Throws<InvalidCastException>(() => entry.GetValue());

      entry.ParameterValue = "ten";
      Assert.Throws<InvalidCastException>(() => entry.GetValue());
    }

    [Fact]
    public void DoubleValueIsCheckedAgainstInclusiveBounds()
    {
      // 0.0 equals MinValue and is accepted; 10.5 is above MaxValue 10.0.
      var entry = Create(new ParameterDescription("Ratio", typeof(double)) { MinValue = 0.0, MaxValue = 10.0 }, 0.0);
      Assert.Equal(0.0, entry.GetValue());

      entry.ParameterValue = 10.5;
      Assert.Throws<InvalidCastException>(() => entry.GetValue());
    }

    [Fact]
    public void BooleanValueIsReadBackAsItWasSet()
    {
      Assert.Equal(true, Create(new ParameterDescription("IsHeated", typeof(bool)), true).GetValue());
    }

    [Fact]
    public void QuantityIsShownInTheDescriptionUnitRoundedToTwoDecimals()
    {
      var microlitre = UnitPool.GetUnit("µL");
      var description = new ParameterDescription("SyringeVolume", typeof(double)) { Unit = microlitre };

      // The Quantity is already in µL, so 1.23456 rounds to 1.23. The bare double is read in SI
      // cubic metres: 1.23456e-8 m³ is 12.3456 µL, which shows as 12.35.
      var fromQuantity = (QuantitySyringeParameterViewModel)Create(description, new Quantity(1.23456, microlitre));
      var fromSI = (QuantitySyringeParameterViewModel)Create(description, 1.23456e-8);

      Assert.Equal(1.23, fromQuantity.ParameterValue);
      Assert.Equal(12.35, fromSI.ParameterValue);
      Assert.Equal("µL", fromSI.DisplayUnit);
    }

    [Fact]
    public void EnumerationStartsAtTheDefaultAndIsSetByOption()
    {
      var description = StatusDescription("Mode");
      // DefaultValue 2 picks the option numbered 2, so the entry starts with the text "Retired".
      description.DefaultValue = 2;
      var entry = new EnumerationSyringeParameterViewModel(description);
      Assert.Equal("Retired", entry.ParameterValue);

      entry.SetInitialValue(1);
      Assert.Equal("InUse", entry.ParameterValue);
      Assert.Equal(1, entry.GetValue());

      // 9 matches no option, so the entry keeps its previous text "InUse".
      entry.SetInitialValue(9);
      Assert.Equal("InUse", entry.ParameterValue);

      // With no DefaultValue set, the entry starts at the option numbered 0, "New".
      Assert.Equal("New", new EnumerationSyringeParameterViewModel(StatusDescription("Mode")).ParameterValue);
    }

    [Fact]
    public void SyringeStatusOffersOnlyTheStatusesStillReachable()
    {
      // Local helper: builds the SyringeStatus entry at the given status and lists the option
      // names it offers.
      string[] Offered(int status) => ((EnumerationSyringeParameterViewModel)Create(StatusDescription(), status)).EnumValues.ToArray();

      // From a known status, only that status and later ones are offered, and Unknown is not
      // offered: New offers all three, InUse drops New, and Retired offers only itself.
      Assert.Equal(new[] { "New", "InUse", "Retired" }, Offered(0));
      Assert.Equal(new[] { "InUse", "Retired" }, Offered(1));
      Assert.Equal(new[] { "Retired" }, Offered(2));
      // From Unknown (3) all four options are offered, in a different order, with Unknown last.
      Assert.Equal(new[] { "InUse", "New", "Retired", "Unknown" }, Offered(3));
    }
  }
}
