/*
 * Lists the five states a task moves through, from creation to completion, cancellation or fault.
 */
namespace Aiming.IteratorTasks
{
	public enum TaskStatus
	{
		Created,
		Running,
		RanToCompletion,
		Canceled,
		Faulted
	}
}
