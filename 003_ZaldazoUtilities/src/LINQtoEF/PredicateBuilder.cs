/*
 * Builds boolean lambda expressions for LINQ queries one condition at a time, starting from a
 * constant true or false seed and adding conditions with And, Or or Not. And and Or both go
 * through Compose. Compose maps the second lambda's parameters to the first lambda's by position,
 * and ParameterRebinder then rewrites the second body to use them. The joined body therefore
 * refers to one parameter set and stays an expression tree that a query provider can translate.
 * Each call returns a new lambda.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;


namespace Zaldazo.Utilities.LINQtoEF
{
    /// <summary>
    /// Enables the efficient, dynamic composition of query predicates.
    /// </summary>
    public static class PredicateBuilder
    {
        /// <summary>
        /// Creates a predicate that evaluates to true.
        /// </summary>
        public static Expression<Func<T, bool>> True<T> () { return param => true; }

        /// <summary>
        /// Creates a predicate that evaluates to false.
        /// </summary>
        public static Expression<Func<T, bool>> False<T> () { return param => false; }

        /// <summary>
        /// Creates a predicate expression from the specified lambda expression.
        /// </summary>
        public static Expression<Func<T, bool>> Create<T> (Expression<Func<T, bool>> predicate) { return predicate; }

        /// <summary>
        /// Combines the first predicate with the second using the logical "and".
        /// </summary>
        public static Expression<Func<T, bool>> And<T> (this Expression<Func<T, bool>> first,
                                                        Expression<Func<T, bool>> second)
        {
            // Expression.And builds a non-short-circuit AND node, so both sides stay in the tree.
            // Example: True<T>().And(x => x.A) yields x => true & x.A, which is equivalent to x =>
            // x.A.
            return first.Compose (second, Expression.And);
        }

        /// <summary>
        /// Combines the first predicate with the second using the logical "or".
        /// </summary>
        public static Expression<Func<T, bool>> Or<T> (this Expression<Func<T, bool>> first,
                                                       Expression<Func<T, bool>> second)
        {
            // Seeding with False<T>() lets Or collect alternatives: False<T>().Or(p1).Or(p2)
            // yields x => false | p1 | p2, which is true when either condition holds.
            return first.Compose (second, Expression.Or);
        }

        /// <summary>
        /// Negates the predicate.
        /// </summary>
        public static Expression<Func<T, bool>> Not<T> (this Expression<Func<T, bool>> expression)
        {
            // Only the body is negated. The lambda keeps its original parameters, so the result
            // can still be passed to And or Or.
            var negated = Expression.Not (expression.Body);
            // Reusing expression.Parameters keeps the parameter objects that the negated body
            // refers to.
            return Expression.Lambda<Func<T, bool>> (negated, expression.Parameters);
        }

        /// <summary>
        /// Combines the first expression with the second using the specified merge function.
        /// </summary>
        static Expression<T> Compose<T> (this Expression<T> first, Expression<T> second, Func<Expression, Expression, Expression> merge)
        {
            // zip parameters (map from parameters of second to parameters of first)
            var map = first.Parameters
                .Select ((f, i) => new { f, s = second.Parameters [i] })
                .ToDictionary (p => p.s, p => p.f);

            // replace parameters in the second lambda expression with the parameters in the first
            var secondBody = ParameterRebinder.ReplaceParameters (map, second.Body);

            // create a merged lambda expression with parameters from the first expression
            return Expression.Lambda<T> (merge (first.Body, secondBody), first.Parameters);
        }
    }

    /// <summary>
    /// Rewrite an expression tree so that occurrences of one expression are replaced with another
    /// </summary>
    public class ParameterRebinder : ExpressionVisitor
    {
        /// <summary>
        /// Maps each parameter of the second lambda to the parameter of the first lambda that
        /// replaces it. Keys are the ParameterExpression objects themselves, so the lookup finds
        /// the exact parameter instances.
        /// </summary>
        private readonly Dictionary<ParameterExpression, ParameterExpression> map;

        /// <summary>
        /// Creates a new parameter rebinder instance
        /// </summary>
        /// <param name="map"></param>
        public ParameterRebinder (Dictionary<ParameterExpression, ParameterExpression> map)
        {
            // A null map becomes an empty one, so VisitParameter can look up without a null check
            // and the tree comes back with no parameter changed.
            this.map = map ?? new Dictionary<ParameterExpression, ParameterExpression> ();
        }

        /// <summary>
        /// Return a new expression without the extra parameters
        /// </summary>
        /// <param name="map"></param>
        /// <param name="exp"></param>
        /// <returns></returns>
        public static Expression ReplaceParameters (Dictionary<ParameterExpression, ParameterExpression> map, Expression exp)
        {
            // Visit walks the whole tree and rebuilds only the nodes under a replaced parameter;
            // untouched subtrees come back as they were.
            return new ParameterRebinder (map).Visit (exp);
        }

        /// <summary>
        /// Runs for every parameter occurrence the visitor reaches in the body, including uses
        /// inside nested lambdas.
        /// </summary>
        protected override Expression VisitParameter (ParameterExpression p)
        {
            ParameterExpression replacement;

            // Parameters that are not in the map, such as a nested lambda's own parameter, are
            // left as they are.
            if (map.TryGetValue (p, out replacement))
            {
                p = replacement;
            }

            // The base visitor returns the node it is given, so the replacement is what goes into
            // the rebuilt tree.
            return base.VisitParameter (p);
        }
    }
}
