/*
 * Describes validation rules on model properties as data. Each constraint holds an expression tree
 * that selects a property of T, plus a message for when the rule is broken. Subclasses add the
 * rule's own parameters, such as a minimum time, a maximum length, a required flag, a condition or
 * a second property. No checking happens here; these types only carry the rule for whatever
 * evaluates it.
 */
using System;
using System.Linq.Expressions;

namespace TELSALIA.Core.Forms.ViewModels
{
	/// <summary>
	/// A rule on a model's property, with the message shown when it is broken.
	/// </summary>
	public class Constraint
	{
		public string Message { get; set; }
	}

	public class Constraint<T, U> : Constraint
	{
		public Constraint(Expression<Func<T, U>> expression)
		{
			// Keeping an expression tree rather than a delegate lets readers both compile it and
			// read the property it names.
			Expression = expression;
		}

		public Expression<Func<T, U>> Expression { get; }
	}

	public class ConstraintMinimumTime<T, U> : Constraint<T, U>
	{
		public ConstraintMinimumTime(Expression<Func<T, U>> expression) : base(expression) { }

		public TimeSpan Minimum { get; set; }
	}

	public class ConstraintConditional<T, U> : Constraint<T, U>
	{
		/// <summary>
		/// Condition takes a value of the property's type U, not the model.
		/// </summary>
		public ConstraintConditional(Expression<Func<T, U>> expression, Func<U, bool> condition) : base(expression)
		{
			Condition = condition;
		}

		public Func<U, bool> Condition { get; }
	}

	public class InputConstraintMaxLength<T, U> : Constraint<T, U>
	{
		public InputConstraintMaxLength(Expression<Func<T, U>> expression) : base(expression) { }

		public int MaxLength { get; set; }
	}

	public class ConstraintRequired<T, U> : Constraint<T, U>
	{
		public ConstraintRequired(Expression<Func<T, U>> expression) : base(expression) { }

		public bool Required { get; set; }
	}

	public class ConstraintPassword<T, U> : Constraint<T, U>
	{
		public ConstraintPassword(Expression<Func<T, U>> expression) : base(expression) { }
	}

	public class ConstraintRepeat<T, U> : Constraint<T, U>
	{
		public ConstraintRepeat(Expression<Func<T, U>> expression, Expression<Func<T, U>> expression2) : base(expression)
		{
			Expression2 = expression2;
		}

		public Expression<Func<T, U>> Expression2 { get; }
	}

	public class ConstraintEMail<T, U> : Constraint<T, U>
	{
		public ConstraintEMail(Expression<Func<T, U>> expression) : base(expression) { }
	}
}
