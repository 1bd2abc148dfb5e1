using DigitalDBA.Task;

namespace DigitalDBA.Notification
{
	/// <summary>
	/// Turns a rule's condition into an expression for ExpressionParser.Evaluator, with the
	/// task's values put in place of the bracketed names.
	/// </summary>
	public class ExpressionGenerator
	{
		public static string GenerateExpr(string condition, ITask task)
		{
			string expr = condition.Replace("[ResultValue]", "'" + task.Result.ResultValue + "'");
			expr = expr.Replace("[FailureCount]", task.FailureCount.ToString());
			return expr.Replace("[AND]", "AND");
		}
	}
}
