/*
 * Abstract base for command view models that the WPF view binds to as ICommand, each also exposing
 * a localized text and tooltip. Subclasses supply CanExecute, Execute, Text and ToolTip, and use
 * the dispatcher and resolver set up here for texts and images.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
  public abstract class CmndVm : ICommand, ICmndVm
  {
    protected IResourceResolver m_resourceResolver;

    public CmndVm(ILocalizationDispatcher localizationDispatcher)
    {
      this.LocalizationDispatcher = localizationDispatcher;
      // Each command gets its own resolver instance.
      this.m_resourceResolver = new ResourceResolver();
    }
 
    #region ICommand Members

    /// <summary>
    /// Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on its own
    /// triggers, such as focus or input changes, so subclasses never raise this event themselves.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public abstract bool CanExecute(object parameter);
    public abstract void Execute(object parameter);

    #endregion


    #region ICmndVm Members

    public abstract string Text { get; }
    public abstract string ToolTip { get; }

    #endregion

    #region ILocalized Members

    /// <summary>
    /// Represents localizationDispatcher to be used.
    /// </summary>
    protected ILocalizationDispatcher LocalizationDispatcher { get; private set; }

    #endregion
  }
  
}
