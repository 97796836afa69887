/*
 * Builds expression-tree predicates that test a value projected from each row against a list of
 * wanted items, so the list can be used as a query filter. The public method returns a
 * constant-false predicate for a null or empty list and caps the batch size at 3000. A list that
 * fits in one batch becomes a single chain of comparisons. A longer list is cut into equal-size
 * batches, each batch gets its own chain, and the chains are joined with Or, or with And when
 * useNotEqual is set. The private recursive helper builds each chain from an enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Zaldazo.Utilities.LINQtoEF
{
    public static class LINQtoEFExpressionHelper
    {
        public static Expression<Func<TValue, bool>> BuildOrExpressionTree<TValue, TCompareAgainst>(
                                                        IEnumerable<TCompareAgainst> wantedItems,
                                                        Expression<Func<TValue, TCompareAgainst>> convertBetweenTypes,
                                                        int batchCount = 3000, bool useNotEqual = false)
        {
            // Count() enumerates the whole sequence, and it is called again below, so a lazy
            // source is read several times. A null or empty list gives x => false rather than a
            // null predicate.
            if (wantedItems == null || wantedItems.Count() <= 0)
            {
                //If no items are selected, return a filter that never returns a result
                ParameterExpression nullItemParameterExpression = Expression.Parameter(typeof(TValue), "x");
                return Expression.Lambda<Func<TValue, bool>>(Expression.Constant(false, typeof(bool)), nullItemParameterExpression);
            }
            //Max out at 3000 because SQL only takes 3k per query
            if (batchCount > 3000)
            {
                // Larger requests are clamped, so a batchCount of 5000 behaves exactly like 3000.
                batchCount = 3000;
            }
            //If we have less items than our batch count, this allows us to only do one query, or batch it in a consistent size
            if (wantedItems.Count() <= batchCount)
            {
                // The selector's own parameter is reused for the new lambda because its body
                // already refers to that exact ParameterExpression; a fresh parameter with the
                // same name would leave the body unbound.
                ParameterExpression regularParameterExpression = convertBetweenTypes.Parameters[0];
                // The null seed tells the helper that no comparison has been built yet.
                Expression regularOrTreeExpression = BuildBinaryOrTree(wantedItems.GetEnumerator(), convertBetweenTypes.Body, null, useNotEqual);
                return Expression.Lambda<Func<TValue, bool>>(regularOrTreeExpression, regularParameterExpression);
            }

            var itemCollectionInSaneBatches = new List<IEnumerable<TCompareAgainst>>();//We need to batch our queries into unbelievably uniform queries to avoid SQL Error: Query caching issue may occur 
            // The list is cut into batches of batchCount items. For example, 7000 items with
            // batchCount 3000 gives batches of 3000, 3000 and 1000, because Skip(6000).Take(3000)
            // yields the remaining 1000.
            for (int i = 0; i < wantedItems.Count(); )
            {
                var itemBatch = wantedItems.Skip(i).Take(batchCount).ToList();
                i += batchCount;

                itemCollectionInSaneBatches.Add(itemBatch);
            }

            // This stays null until the first batch produces a chain; every later chain is then
            // joined onto it.
            Expression<Func<TValue, bool>> finalLambdaExpressionTree = null;
            foreach (IEnumerable<TCompareAgainst> itemBatch in itemCollectionInSaneBatches)
            {
                ParameterExpression regularParameterExpression = convertBetweenTypes.Parameters[0];
                Expression regularOrTreeExpression = BuildBinaryOrTree(itemBatch.GetEnumerator(), convertBetweenTypes.Body, null, useNotEqual);
                // The helper returns null only when its enumerator yields nothing, so this check
                // skips empty batches.
                if (regularOrTreeExpression != null)
                {
                    if (finalLambdaExpressionTree == null)
                    {
                        finalLambdaExpressionTree = Expression.Lambda<Func<TValue, bool>>(regularOrTreeExpression, regularParameterExpression);
                    }
                    else
                    {
                        // Each not-equal chain means "differs from every item in this batch", so
                        // the chains are joined with And to mean "in no batch". Equal chains are
                        // joined with Or to mean "in any batch".
                        if (useNotEqual)
                        {
                            finalLambdaExpressionTree = finalLambdaExpressionTree.And(Expression.Lambda<Func<TValue, bool>>(regularOrTreeExpression, regularParameterExpression));
                        }
                        else {
                            finalLambdaExpressionTree = finalLambdaExpressionTree.Or(Expression.Lambda<Func<TValue, bool>>(regularOrTreeExpression, regularParameterExpression));
                        }
                    }
                }
            }

            return finalLambdaExpressionTree;
        }

        /// <summary>
        /// Each call consumes one item and recurses, so the recursion depth equals the batch size,
        /// up to 3000. For items 1, 2, 3 the result is the left-nested ((v == 1 || v == 2) || v ==
        /// 3), or (v != 1 &amp;&amp; v != 2) &amp;&amp; v != 3 when useNotEqual is set.
        /// </summary>
        private static Expression BuildBinaryOrTree<T>(IEnumerator<T> itemEnumerator, Expression expressionToCompareTo, Expression expression, bool useNotEqual)
        {
            if (!itemEnumerator.MoveNext())
            {
                return expression;
            }

            // The constant is typed explicitly as T so that its type matches the selector body's
            // type, which Expression.Equal and NotEqual require.
            ConstantExpression nextConstant = Expression.Constant(itemEnumerator.Current, typeof(T));
            BinaryExpression nextBinaryExpression;
            if (useNotEqual)
            {
                nextBinaryExpression = Expression.NotEqual(expressionToCompareTo, nextConstant);
            }
            else
            {
                nextBinaryExpression = Expression.Equal(expressionToCompareTo, nextConstant);
            }
            BinaryExpression finalExpression;
            if (expression == null)
            {
                finalExpression = nextBinaryExpression;
            }
            else
            {
                if (useNotEqual)
                {
                    finalExpression = Expression.AndAlso(expression, nextBinaryExpression);//For some reason OrElse doesn't work for Not Equal, you have to use AndAlso
                }
                else
                {
                    finalExpression = Expression.OrElse(expression, nextBinaryExpression);
                }
            }
            // The combined expression becomes the accumulator for the next item. When the
            // enumerator is exhausted, the recursion returns the tree unchanged.
            return BuildBinaryOrTree(itemEnumerator, expressionToCompareTo, finalExpression, useNotEqual);
        }
    }
}
