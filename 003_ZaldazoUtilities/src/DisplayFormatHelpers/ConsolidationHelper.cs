/*
 * Turns a list of integer row indexes into a compact label such as "1-3,5", where runs of
 * consecutive numbers collapse to a range. The list is sorted in place, so the caller's list is
 * reordered, and each number can be shifted by one for display.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zaldazo.Utilities.DisplayFormatHelpers
{
    public class ConsolidationHelper
    {
        public static string ConsolidateNumbers(List<int> rows, bool shiftIndexbyOne = true)
        {
            //Consolidate the consecutive number into while allowing logical breaks (dsitinct numbers seperated by commas)
            string rowLabel = "";
            // A null list gives an empty string, while an empty list gives "None".
            if (rows != null)
            {
                int indexOffset = shiftIndexbyOne ? 1 : 0;
                if (rows.Count >= 1)
                {
                    //If the list is not sorted and call the string combine the user will get confused !
                    rows.Sort();
                    rowLabel = System.Convert.ToString(rows[0] + indexOffset);
                    if (rows.Count > 1)
                    {
                        bool startNewSequence = false;
                        for (int rowCount = 1; rowCount < rows.Count; rowCount++)
                        {
                            // Trace for [0,1,2,4] with the shift: the label starts as "1", 1 and 2
                            // extend the run, and 4 breaks it, so "-3" closes the run and ",5" is
                            // appended, giving "1-3,5". Duplicates also break a run, so [2,2]
                            // gives "3,3".
                            if (rows[rowCount] != (rows[rowCount - 1] + 1))
                            {
                                if (startNewSequence)
                                {
                                    rowLabel += "-" + System.Convert.ToString(rows[rowCount - 1] + indexOffset);
                                }
                                rowLabel += "," + System.Convert.ToString(rows[rowCount] + indexOffset);
                                startNewSequence = false;
                            }
                            else
                            {
                                startNewSequence = true;
                            }
                        }
                        // This closes a run still open at the end of the list, using the last
                        // element as its upper bound.
                        if (startNewSequence)
                        {
                            rowLabel += "-" + System.Convert.ToString(rows.Last() + indexOffset);
                        }
                    }
                }
                else
                {
                    rowLabel = "None";
                }
            }
            return rowLabel;
        }
    }
}
