/*
 * Builds a list of validation constraints for a model type T, each bound to a property chosen by
 * an expression. Every Add method appends one constraint and returns the collection itself, so
 * calls can be chained.
 */
namespace TELSALIA.Core.Forms.ViewModels
{
	using System;
	using System.Linq.Expressions;

	using SELTARIX.Locale;

	public class ConstraintCollection<T> : TELSALIA.Library.Classes.ObservableCollection<Constraint>
		where T : class
	{
		public ConstraintCollection<T> AddMinimumTime<U>(Expression<Func<T, U>> expression, TimeSpan minimum, string message = null)
		{
			Add(new ConstraintMinimumTime<T, U>(expression) { Minimum = minimum, Message = message });
			return this;
		}

		public ConstraintCollection<T> AddMaxLength<U>(Expression<Func<T, U>> expression, int maxLength)
		{
			// Supplies a localized default message with the limit filled in, so a limit of 50 puts
			// 50 into the text, then passes it to the overload that takes an explicit message.
			return AddMaxLength(expression, Texts.Format("Der Text darf maximal {0} Zeichen lang sein.", maxLength), maxLength);
		}

		public ConstraintCollection<T> AddConditional<U>(Expression<Func<T, U>> expression, Func<U, bool> conditionFunc, string message = null)
		{
			Add(new ConstraintConditional<T, U>(expression, conditionFunc) { Message = message });
			return this;
		}

		public ConstraintCollection<T> AddMaxLength<U>(Expression<Func<T, U>> expression, string message, int maxLength)
		{
			Add(new InputConstraintMaxLength<T, U>(expression) { MaxLength = maxLength, Message = message });
			return this;
		}

		/// <summary>
		/// Required defaults to true, and passing false still adds the constraint with the flag
		/// cleared.
		/// </summary>
		public ConstraintCollection<T> AddRequired<U>(Expression<Func<T, U>> expression, string message = null, bool required = true)
		{
			Add(new ConstraintRequired<T, U>(expression) { Required = required, Message = message });
			return this;
		}

		public ConstraintCollection<T> AddPassword<U>(Expression<Func<T, U>> expression, string message = null)
		{
			Add(new ConstraintPassword<T, U>(expression) { Message = message });
			return this;
		}

		public ConstraintCollection<T> AddRepeat<U>(Expression<Func<T, U>> expression, Expression<Func<T, U>> expression2, string message = null)
		{
			Add(new ConstraintRepeat<T, U>(expression, expression2) { Message = message });
			return this;
		}

		public ConstraintCollection<T> AddEMail<U>(Expression<Func<T, U>> expression, string message = null)
		{
			// Unlike the other methods, this one replaces a null message with a localized default
			// text.
			Add(new ConstraintEMail<T, U>(expression) { Message = message ?? Texts._("Bitte geben Sie eine gültige E-Mail Adresse ein") });
			return this;
		}
	}
}
