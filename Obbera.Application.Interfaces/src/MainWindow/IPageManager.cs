using System;
using Obbera.Modules.Interfaces;
using System.Collections.Generic;

namespace Obbera.Application.MainWindow
	{
	public interface IPageManager
		{
		/// <summary>
		/// Ausgelöst wird das Ereignis nach der Umschaltung der Kategorie.
		/// </summary>
		event EventHandler CategoryChanged;
		/// <summary>
		/// Ausgelöst wird das Ereignis nach der Umschaltung der Page.
		/// </summary>
		event EventHandler TaskChanged;
		/// <summary>
		/// Liste aller Kategorien.
		/// </summary>
		/// <value>The categories.</value>
		List<string> Categories {get;}
		/// <summary>
		/// Liste alle Tasks der aktuellen Kategorie.
		/// </summary>
		/// <value>The tasks.</value>
		List<PageTask> Tasks {get;}
		/// <summary>
		/// Die aktuell eingestellte Kategorie. Wird eine neue Kategorie gesetzt, dann müssen auch auf der Page selbst alle modifizierten Daten vorher verarbeitet werden.
		/// </summary>
		/// <value>The actual category.</value>
		string ActualCategory {get;}
		/// <summary>
		/// Index der aktuell angezeigten Page
		/// </summary>
		/// <value>The actual task.</value>
		ModulIndex ActualTask {get;}
		/// <summary>
		/// Gets the name of the actual task.
		/// </summary>
		/// <value>The name of the actual task.</value>
		string ActualTaskName {get;}
		/// <summary>
		/// Gets a value indicating whether [actual task is child].
		/// </summary>
		/// <value><c>true</c> if the actual task is a child; otherwise, <c>false</c>.</value>
		bool ActualTaskIsChild {get;}

		/// <summary>
		/// In den Homescreen schalten
		/// </summary>
		void ShowHomePage();
		/// <summary>
		/// Aktiviert die vorher aktive Task.
		/// </summary>
		void ActivatePreviousTask();
		/// <summary>
		/// Setzt die gewünschte Kategorie auf aktiv.
		/// </summary>
		/// <param name="actualCategory">The actual category.</param>
		void SetActualCategory(string actualCategory);
		/// <summary>
		/// Fragt an, ob die Anwendung geschlossen werden kann.
		/// </summary>
		/// <returns>True wenn alle offenen Daten verarbeitet wurden.</returns>
		bool Close();
		/// <summary>
		/// Durchläuft alle Pages und konstruiert diese einmal
		/// </summary>
		void SmokeTestAllPages();
		/// <summary>
		/// Checks the XAML.
		/// </summary>
		void CheckXaml();
		}
	}
