/*
 * Autofac module registering the EasyKool3 configuration: when the container is built, Load logs
 * its call and binds IApplicationConfig.
 */
using Autofac;
using Common.Logging;
using Obbera.Application.Interfaces;

namespace Obbera.Application.EasyKool3
{
	public class CoreApplicationConfigEasyKool3Module : Autofac.Module
	{
		#region Statics & Consts
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();
		#endregion Statics & Consts

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			Log.Info(m => m("CoreApplicationConfigEasyKool3Module::Load"));

			// SingleInstance: the lambda runs on the first resolve, and every later consumer
			// shares that one object.
			builder.Register<IApplicationConfig>(c => new ApplicationConfigEasyKool3()).SingleInstance();
		}
	}
}
