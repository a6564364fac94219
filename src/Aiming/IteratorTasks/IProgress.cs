/*
 * Declares a callback contract that receives progress values of type T.
 */
using System;

namespace Aiming.IteratorTasks
{
	public interface IProgress<T>
	{
		void Report(T value);
	}
}
