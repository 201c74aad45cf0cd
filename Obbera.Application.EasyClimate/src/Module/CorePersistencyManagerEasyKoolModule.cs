/*
 * Autofac module that logs when it is loaded and makes a T480PcPersistencyManager the container's
 * one shared IPersistencyManager.
 */
using Autofac;
using Common.Logging;
using Obbera.Framework.Archive.DA.Interfaces;
using ElnoRex.Vellevia;

namespace Obbera.Application.EasyClimate.Module
{
	public class CorePersistencyManagerEasyKoolModule : Autofac.Module
	{
		#region Statics & Consts
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();
		#endregion Statics & Consts

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			Log.Info(m => m("CorePersistencyManagerEasyClimateModule::Load"));

			// Autofac runs the factory on the first IPersistencyManager resolve, and
			// SingleInstance keeps that object for the container's lifetime.
			builder.Register<IPersistencyManager>(c => new T480PcPersistencyManager()).SingleInstance();
		}
	}
}
