/*
 * Turns the positions marked in the tray holders into an ordered processing list, using one of
 * five ordering modes. The constructor builds the modes, each pairing a label, an icon from
 * TrayResources.xaml and a sort function, and selects the first one. SetSelectedPositions marks
 * positions by tray reference and index. UpdateProcessingList then turns every marked position
 * into a ProcessingEntry, orders each holder's entries with the selected mode, appends them and
 * clears the marks. ClearSelections resets the marks and empties the list. Holders,
 * ProcessingEntries, processingEntries and UpdateEntryIndices are inherited.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Integration.Driver;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using Telbezo.Palplus.Integration.Driver.Implementation;
using Telbezo.Palplus.Presentation.Common;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Measurement;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.Resources;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class TrayViewModel : TrayViewModelBase
    {
        /// <summary>
        /// The ordering modes shown to the user. SelectedSelectionMode takes the first one whose
        /// IsSelected is set.
        /// </summary>
        protected readonly ObservableCollection<PositionSelectionMode> selectionModes = new ObservableCollection<PositionSelectionMode>();

        public TrayViewModel()
        {
            ResourceDictionary dictionary = new ResourceDictionary();
            // Pack URI into the PalPlusControls assembly. The lookups below cast each entry to
            // Visual, so each key must name a Visual.
            dictionary.Source = new Uri("/PalPlusControls;component/TrayControls/WPF/TrayResources.xaml", UriKind.RelativeOrAbsolute);
            // The in-sequence mode starts selected, so SelectedSelectionMode is non-null by
            // default.
            selectionModes.Add(new PositionSelectionMode(ControlsResources.Tray_SelectionMode_InSequence, (Visual)dictionary["InjectionOrderSequence"], SortByIndex)
            {
                IsSelected = true
            });
            selectionModes.Add(new PositionSelectionMode(ControlsResources.Tray_SelectionMode_ByColumn, (Visual)dictionary["InjectionOrderColumns"], SortByColumn));
            selectionModes.Add(new PositionSelectionMode(ControlsResources.Tray_SelectionMode_ByRow, (Visual)dictionary["InjectionOrderRows"], SortByRow));
            selectionModes.Add(new PositionSelectionMode(ControlsResources.Tray_SelectionMode_ShortestX, (Visual)dictionary["InjectionOrderShortestX"], SortByShortestX));
            selectionModes.Add(new PositionSelectionMode(ControlsResources.Tray_SelectionMode_ShortestY, (Visual)dictionary["InjectionOrderShortestY"], SortByShortestY));
        }

        /// <summary>
        /// Groups entries by slot, then orders them by position index within the slot.
        /// </summary>
        private IEnumerable<ProcessingEntry> SortByIndex(IEnumerable<ProcessingEntry> input)
        {
            return from p in input
                   orderby p.Tray.SlotIndex, p.Index
                   select p;
        }

        /// <summary>
        /// Slot first, then column by column: every row of column 0 comes before any of column 1.
        /// </summary>
        private IEnumerable<ProcessingEntry> SortByColumn(IEnumerable<ProcessingEntry> input)
        {
            return from p in input
                   orderby p.Tray.SlotIndex, p.Position.Column, p.Position.Row
                   select p;
        }

        /// <summary>
        /// Slot first, then row by row: every column of row 0 comes before any of row 1.
        /// </summary>
        private IEnumerable<ProcessingEntry> SortByRow(IEnumerable<ProcessingEntry> input)
        {
            return from p in input
                   orderby p.Tray.SlotIndex, p.Position.Row, p.Position.Column
                   select p;
        }

        /// <summary>
        /// Orders entries along a snake path from the position GetStartPositionShortestX picks. The
        /// path runs to the end of the start row, back along the next row, then forward along the
        /// one after. Rows above the start row get negative distances and so come first. Ties keep
        /// input order because LINQ ordering is stable.
        /// </summary>
        private IEnumerable<ProcessingEntry> SortByShortestX(IEnumerable<ProcessingEntry> input)
        {
            // Materialised once so that the start search and the deferred ordering below see the
            // same entries.
            List<ProcessingEntry> list = input.ToList();
            ProcessingEntry startPositionShortestX = GetStartPositionShortestX(list);
            Func<ProcessingEntry, int> func = (ProcessingEntry p) =>
            {
                int distance;
                int rowOffset = p.Position.Row - startPositionShortestX.Position.Row;
                if (rowOffset == 0)
                {
                    distance = p.Position.Column - startPositionShortestX.Position.Column;
                }
                else
                {
                    // Example with 8 columns and the start at column 2, row 0. Position (column 5,
                    // row 1) scores 5 for the rest of the start row, plus 2 for running back from
                    // column 7, plus 0 full rows, giving 7. Position (column 5, row 2) scores 5 +
                    // 5 + 8 = 18.
                    distance = p.Tray.TrayType.Columns - 1 - startPositionShortestX.Position.Column;
                    distance += rowOffset % 2 == 0 ? p.Position.Column : p.Tray.TrayType.Columns - 1 - p.Position.Column;
                    distance += (rowOffset - 1) * p.Tray.TrayType.Columns;
                }
                return distance;
            };
            return from p in list
                   orderby p.Tray.SlotIndex, func(p)
                   select p;
        }

        /// <summary>
        /// Uses the same snake path as SortByShortestX with rows and columns swapped, running
        /// through the columns from the start GetStartPositionShortestY picks.
        /// </summary>
        private IEnumerable<ProcessingEntry> SortByShortestY(IEnumerable<ProcessingEntry> input)
        {
            List<ProcessingEntry> list = input.ToList();
            ProcessingEntry startPositionShortestY = GetStartPositionShortestY(list);
            Func<ProcessingEntry, int> func = (ProcessingEntry p) =>
            {
                int distance;
                int columnOffset = p.Position.Column - startPositionShortestY.Position.Column;
                if (columnOffset == 0)
                {
                    distance = p.Position.Row - startPositionShortestY.Position.Row;
                }
                else
                {
                    // Example with 6 rows and the start at row 1, column 0. Position (row 4,
                    // column 1) scores 6 - 1 - 1 = 4, plus 6 - 1 - 4 = 1 for the odd column,
                    // giving 5.
                    distance = p.Tray.TrayType.Rows - 1 - startPositionShortestY.Position.Row;
                    distance += columnOffset % 2 == 0 ? p.Position.Row : p.Tray.TrayType.Rows - 1 - p.Position.Row;
                    distance += (columnOffset - 1) * p.Tray.TrayType.Rows;
                }
                return distance;
            };
            return from p in list
                   orderby p.Tray.SlotIndex, func(p)
                   select p;
        }

        public IEnumerable<PositionSelectionMode> SelectionModes => selectionModes;

        /// <summary>
        /// Null when no mode has IsSelected set. UpdateProcessingList needs a non-null mode.
        /// </summary>
        public PositionSelectionMode SelectedSelectionMode => SelectionModes.FirstOrDefault((PositionSelectionMode p) => p.IsSelected);

        internal void ClearSelections()
        {
            // With no holders this does nothing and the list stays as it is. Otherwise it
            // unselects the entries, unselects every position of every tray, empties the list and
            // renumbers it.
            if (Holders.Any())
            {
                foreach (ProcessingEntry processingEntry in ProcessingEntries)
                {
                    processingEntry.IsSelected = false;
                }
                foreach (TrayHolder item in from p in Holders
                                            orderby p.Name
                                            select p)
                {
                    foreach (Tray item2 in item.TraysOfSlots)
                    {
                        foreach (Position position in item2.Positions)
                        {
                            position.IsSelected = false;
                        }
                    }
                }
                processingEntries.Clear();
                UpdateEntryIndices();
            }
        }

        /// <summary>
        /// For each holder, finds the tray whose slot machine object has the ObjectId of tray,
        /// selects the position with the given Index and moves on to the next holder. If that tray
        /// is found but has no position with that index, the search stops. Only marks are set;
        /// UpdateProcessingList turns them into entries.
        /// </summary>
        internal void SetSelectedPositions(IModuleReference tray, int index)
        {
            if (tray == null)
            {
                throw new ArgumentNullException("tray");
            }
            if (Holders.Any())
            {
                foreach (TrayHolder holder in Holders)
                {
                    Tray tray2 = holder.TraysOfSlots.FirstOrDefault((Tray x) => x.Slot.TrayMachineObject.ObjectId == tray.ObjectId);
                    if (tray2 != null)
                    {
                        Position position = tray2.Positions.FirstOrDefault((Position x) => x.Index == index);
                        if (position != null)
                        {
                            position.IsSelected = true;
                            continue;
                        }
                        break;
                    }
                }
            }
        }

        internal void UpdateProcessingList()
        {
            if (Holders.Any())
            {
                // Existing entries stay in the list but lose their selection, so afterwards only
                // the newly appended entries are selected.
                foreach (ProcessingEntry processingEntry in ProcessingEntries)
                {
                    processingEntry.IsSelected = false;
                }
                List<ProcessingEntry> list = new List<ProcessingEntry>();
                // Holders are taken by name, so holder A's entries are appended before holder B's,
                // whatever order Holders has.
                foreach (TrayHolder item in from p in Holders
                                            orderby p.Name
                                            select p)
                {
                    list.Clear();
                    foreach (Tray tray in item.TraysOfSlots)
                    {
                        foreach (Position position in tray.Positions)
                        {
                            if (position.IsSelected)
                            {
                                ProcessingEntry processingEntry2 = new ProcessingEntry(tray, position);
                                list.Add(processingEntry2);
                                processingEntry2.IsSelected = true;
                            }
                            // Each mark is cleared once it has been read, so a second call without
                            // new marks appends nothing.
                            position.IsSelected = false;
                        }
                    }
                    // The ordered entries are fully enumerated here before the list is cleared for
                    // the next holder. This matters because the ordering can be a deferred query
                    // over that same list.
                    foreach (ProcessingEntry item2 in SelectedSelectionMode.OrderEntries(list))
                    {
                        processingEntries.Add(item2);
                    }
                }
                UpdateEntryIndices();
            }
        }
    }
}
