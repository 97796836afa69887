/*
 * Searches the WPF visual tree below a given element using VisualTreeHelper. FindChild returns the
 * first match of a type, FindChildren collects every match, and Execute runs an action on every
 * match. None of them tests the parent itself, and a null parent gives null, an empty list or no
 * action.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Zaldazo.Utilities
{
    public class VisualTreeIterator
    {
        public static T FindChild<T>(DependencyObject parent) where T: DependencyObject
        {
            T foundChild = null;

            if(parent == null)
            {
                return foundChild;
            }
                
            // Direct children are checked first, so a matching child wins over any deeper match
            // under an earlier sibling.
            for( int nodeIndex = 0, childrenCount = VisualTreeHelper.GetChildrenCount(parent); nodeIndex < childrenCount; nodeIndex++ )
            {
                var child = VisualTreeHelper.GetChild(parent, nodeIndex);
               
                if( child is T )
                {
                    foundChild = (T)child;
					break; 
				}
             }

            if( foundChild == null )
            {
                // Only then does it recurse into each child in order, stopping at the first
                // subtree with a match; below the first level the search is depth-first, so a deep
                // match under an earlier child beats a shallow one under a later child.
                for( int nodeIndex = 0, childrenCount = VisualTreeHelper.GetChildrenCount(parent); nodeIndex < childrenCount; nodeIndex++ )
                {
                    var child = VisualTreeHelper.GetChild(parent, nodeIndex);
                    foundChild = FindChild<T>(child);
                    if( foundChild != null ) 
                        break;
                }
            }

            return foundChild;
        }

        public static List<T> FindChildren<T>(DependencyObject parent) where T: DependencyObject
        {
            var results = new List<T>();

            if( parent == null )
            {
                return results;
            }

            for( int nodeIndex = 0, childrenCount = VisualTreeHelper.GetChildrenCount(parent); nodeIndex < childrenCount; nodeIndex++ )
            {
                var child = VisualTreeHelper.GetChild(parent, nodeIndex);

                if( child is T )
                {
                    results.Add((T)child);
                }

                // It recurses into every child, matched or not, so nested matches are included;
                // results come out in depth-first pre-order.
                results.AddRange(FindChildren<T>(child));
            }

            return results;
        }
		
		public static void Execute<T>(DependencyObject parent, Action<T> action) where T: DependencyObject
        {
            if( parent == null )
            {
                return;
            }

            for( int nodeIndex = 0, childrenCount = VisualTreeHelper.GetChildrenCount(parent); nodeIndex < childrenCount; nodeIndex++ )
            {
                var child = VisualTreeHelper.GetChild(parent, nodeIndex);

                if( child is T )
                {
                    action((T)child);
                }

                // The action on a node runs before its descendants are visited, and recursion
                // depth grows with tree depth.
                Execute(child, action);
            }
        }
    }
}
