/*
 * Wraps a value of any type so a list box can show chosen text for it while the original value
 * stays reachable through Tag; ToString supplies the text and CompareTo sorts by it.
 */
using System;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Used by the settings menu to bind extra information to the listbox.
    /// </summary>
    /// <typeparam name="T">The type to bind extra data about.</typeparam>
    public class ListBoxElement<T> : IComparable
    {
        /// <summary>
        /// The string constructor also stores a function here, one that ignores its argument and
        /// returns the fixed text.
        /// </summary>
        Func<T, string> toString;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The element to bind data about.</param>
        /// <param name="toString">A function to call to output the element as a string.</param>
        public ListBoxElement (T element, Func<T, string> toString)
        {
            this.Tag = element;
            this.toString = toString;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The element to bind data about.</param>
        /// <param name="toString">The string to output.</param>
        public ListBoxElement (T element, string toString)
        {
            this.Tag = element;
            // The lambda captures the constructor's string, so each instance shows the text it was
            // built with whatever Tag later holds.
            this.toString = s => toString;
        }

        /// <summary>
        /// Returns the element this object is bound to.
        /// </summary>
        public T Tag { get; set; }

        /// <summary>
        /// Returns the element converted to a string, as if calls the function specified in the constructor.
        /// </summary>
        /// <returns>A string representing the thing being bound.</returns>
        public override string ToString ()
        {
            // toString is null only when the first constructor was given a null function; then the
            // Tag's own text is used.
            if (toString != null)
                return toString (Tag);

            return Tag.ToString ();
        }

        /// <summary>
        /// Allows this datatype to be used in generic dictionaries and used with the index operators.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>Returns true if they are equal.</returns>
        public int CompareTo (object obj)
        {
            // Ordering is by display text through String.CompareTo, which compares by the current
            // culture. Two elements with the same text compare as equal whatever their tags.
            return ToString ().CompareTo (obj.ToString ());
        }
    }
}
