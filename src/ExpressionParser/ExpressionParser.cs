/*
 * Declares the contracts for parsed expressions: operands combined by OR and AND, two-operand
 * operators, and token and expression kinds.
 */
using System;

namespace ExpressionParser 
{
	public interface ILogicalOperations  
	{
		ExpressionParser.IOperand OR(ExpressionParser.IOperand rhs);
		ExpressionParser.IOperand AND(ExpressionParser.IOperand rhs);
	}

	public interface IOperator  
	{
		ExpressionParser.IOperand Eval(ExpressionParser.IOperand lhs, ExpressionParser.IOperand rhs);
	}

	public enum TokenType  
	{
		TT_OPERATOR,
		TT_OPERAND 
	}

	/// <summary>
	/// Each kind is a distinct bit, so kinds can be combined; for example, 1 | 4 = 5 means
	/// arithmetic and logical.
	/// </summary>
	[Flags]
		public enum ExpressionType : int
	{
		ET_ARITHMETIC = 1,
		ET_COMPARISON = 2,
		ET_LOGICAL = 4
	}

}
