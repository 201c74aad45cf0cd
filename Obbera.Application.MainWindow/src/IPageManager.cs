/*
 * Defines page management by category and task: callers set the active category, read the active
 * task, go home or back, and are notified through two change events.
 */
using System;
using System.Collections.Generic;
using Obbera.DataAccess.Interfaces;
using Obbera.Modul;

namespace Obbera.Application.MainWindow
{
	public interface IPageManager
	{
		#region Events

		event EventHandler CategoryChanged;

		event EventHandler TaskChanged;

		#endregion

		#region Properties

		IDatabase Database { get; set; }

		List<string> Categories { get; }

		/// <summary>
		/// Each PageTask carries its own activation callback, so a caller can start a task without
		/// knowing its page type.
		/// </summary>
		List<PageTask> Tasks { get; }

		#endregion

		/// <summary>
		/// Will be done after close (saving necessary stuff)
		/// </summary>
		/// <returns></returns>
		bool Close();

		#region Methods

		void SetActualCategory(string actualCategory);

		string ActualCategory { get; }

		ModulIndex ActualTask { get; }

		string ActualTaskName { get; }

		bool ActualTaskIsChild { get; }

		void ShowHomePage();

		void ActivatePreviousTask();

		#endregion

		#region Test Helpers

		void SmokeTestAllPages();

		void CheckXaml();

		#endregion
	}
}
