/*
 * Autofac module that logs when it is loaded and registers ApplicationConfigEasyClimate as the
 * container's one shared IApplicationConfig.
 */
using Autofac;
using Common.Logging;
using Obbera.Application.Interfaces;

namespace Obbera.Application.EasyClimate
{
	public class CoreApplicationConfigEasyClimateModule : Autofac.Module
	{
		#region Statics & Consts
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();
		#endregion Statics & Consts

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			Log.Info(m => m("CoreApplicationConfigEasyClimateModule::Load"));

			// The lambda runs on the first resolve, and SingleInstance makes later resolves return
			// that same object.
			builder.Register<IApplicationConfig>(c => new ApplicationConfigEasyClimate()).SingleInstance();
		}
	}
}
