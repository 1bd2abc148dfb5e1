using System;
using System.Collections;

namespace ExpressionParser
{
	/// <summary>
	/// A value in an expression: a quoted word (string), a whole number (int) or the outcome
	/// of a comparison (bool).
	/// </summary>
	public interface IOperand
	{
		object Value { get; }
	}

	internal class Operand : IOperand, ILogicalOperations
	{
		private object value;

		public Operand(object value)
		{
			this.value = value;
		}

		public object Value
		{
			get { return value; }
		}

		public IOperand OR(IOperand rhs)
		{
			return new Operand((bool)value || (bool)rhs.Value);
		}

		public IOperand AND(IOperand rhs)
		{
			return new Operand((bool)value && (bool)rhs.Value);
		}
	}

	internal class Operator : IOperator
	{
		private string symbol;
		private ExpressionType type;

		public Operator(string symbol)
		{
			this.symbol = symbol;
			if (symbol == "AND" || symbol == "OR")
			{
				type = ExpressionType.ET_LOGICAL;
			}
			else
			{
				type = ExpressionType.ET_COMPARISON;
			}
		}

		/// <summary>
		/// Comparisons bind tighter than AND, and AND tighter than OR.
		/// </summary>
		public int Precedence
		{
			get
			{
				if (type == ExpressionType.ET_COMPARISON)
				{
					return 3;
				}
				return (symbol == "AND") ? 2 : 1;
			}
		}

		public IOperand Eval(IOperand lhs, IOperand rhs)
		{
			switch (symbol)
			{
				case "==":
					return new Operand(lhs.Value.Equals(rhs.Value));
				case "<=":
					return new Operand((int)lhs.Value <= (int)rhs.Value);
				case "AND":
					return ((ILogicalOperations)lhs).AND(rhs);
				case "OR":
					return ((ILogicalOperations)lhs).OR(rhs);
				default:
					throw new ArgumentException("Unknown operator: " + symbol);
			}
		}
	}

	/// <summary>
	/// Evaluates expressions such as 'Error'=='Error' AND 1<=1, left to right by precedence.
	/// </summary>
	public class Evaluator
	{
		public static string EvalToString(string expr)
		{
			Stack operands = new Stack();
			Stack operators = new Stack();
			expr = expr.Trim();
			int pos = 0;

			while (pos < expr.Length)
			{
				object token;
				if (NextToken(expr, ref pos, out token) == TokenType.TT_OPERAND)
				{
					operands.Push(token);
				}
				else
				{
					while (operators.Count > 0 && ((Operator)operators.Peek()).Precedence >= ((Operator)token).Precedence)
					{
						Reduce(operands, operators);
					}
					operators.Push(token);
				}
			}
			while (operators.Count > 0)
			{
				Reduce(operands, operators);
			}
			return ((bool)((IOperand)operands.Pop()).Value) ? "true" : "false";
		}

		private static void Reduce(Stack operands, Stack operators)
		{
			IOperand rhs = (IOperand)operands.Pop();
			IOperand lhs = (IOperand)operands.Pop();
			operands.Push(((IOperator)operators.Pop()).Eval(lhs, rhs));
		}

		/// <summary>
		/// Reads the token at pos and the spaces after it: a quoted word, a whole number, a
		/// word operator (AND, OR) or a two-character one (==, <=).
		/// </summary>
		private static TokenType NextToken(string expr, ref int pos, out object token)
		{
			int start = pos;
			TokenType type = TokenType.TT_OPERAND;

			if (expr[pos] == '\'')
			{
				pos = expr.IndexOf('\'', pos + 1) + 1;
				token = new Operand(expr.Substring(start + 1, pos - start - 2));
			}
			else if (Char.IsDigit(expr[pos]))
			{
				while (pos < expr.Length && Char.IsDigit(expr[pos]))
				{
					pos++;
				}
				token = new Operand(Int32.Parse(expr.Substring(start, pos - start)));
			}
			else
			{
				type = TokenType.TT_OPERATOR;
				if (Char.IsLetter(expr[pos]))
				{
					while (pos < expr.Length && Char.IsLetter(expr[pos]))
					{
						pos++;
					}
				}
				else
				{
					pos = start + 2;
				}
				token = new Operator(expr.Substring(start, pos - start));
			}

			while (pos < expr.Length && Char.IsWhiteSpace(expr[pos]))
			{
				pos++;
			}
			return type;
		}
	}
}
