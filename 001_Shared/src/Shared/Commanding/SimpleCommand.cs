using System;
using System.Windows.Input;

namespace Shared.Commanding
{
	/// <summary>
	/// A simple ICommand implementation that always allows execution.
	/// </summary>
	internal class SimpleCommand : ICommand
	{
		/// <summary>
		/// Occurs when changes occur that affect whether or not the command should execute.
		/// </summary>
		public event EventHandler CanExecuteChanged;

		// The action to perform, indifferent to a command parameter.
		private Action _action;

		// The action to perform on a passed command parameter.
		private Action<object> _paramAction;

		/// <summary>
		/// Creates a new instance of a SimpleCommand.
		/// </summary>
		/// <param name="action">The action to perform, indifferent to a command parameter.</param>
		public SimpleCommand(Action action)
		{
			_action = action;
		}

		/// <summary>
		/// Creates a new instance of a SimpleCommand.
		/// </summary>
		/// <param name="paramAction">The action to perform on a passed command parameter.</param>
		public SimpleCommand(Action<object> paramAction)
		{
			_paramAction = paramAction;
		}

		/// <summary>
		/// Determines whether the command should be executed.
		/// </summary>
		/// <param name="parameter">A potential parameter to pass to the command.</param>
		/// <returns></returns>
		public bool CanExecute(object parameter)
		{
			// CanExecuteChanged is never raised, because the answer never changes.
			return true;
		}

		/// <summary>
		/// Executes the commands payload with an optional parameter.
		/// </summary>
		/// <param name="parameter">A potential parameter to pass to the command.</param>
		public void Execute(object parameter)
		{
			// Only one constructor runs, so at most one action is set. With a parameterless action
			// the parameter is ignored, and with neither set nothing happens.
			if (_action != null)
			{
				// Recall the parameter-less action.
				_action();
			}
			else if (_paramAction != null)
			{
				// Recall the parameter-enabled action.
				_paramAction(parameter);
			}
		}
	}
}
