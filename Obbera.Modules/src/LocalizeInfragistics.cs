/*
 * Replaces built-in Infragistics grid texts and fills the control library's string localizer with
 * translations from the application resources. It fetches the shared resource manager, requires
 * that it is present, then makes one customizing call per text. Each string is therefore read once
 * at call time, and later culture changes take effect only if this runs again.
 */
using Infragistics.Windows.DataPresenter.Resources;
using NValidate.Framework;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using System.Resources;
using Obbera.Base;
using GalteDor;


namespace Obbera.Modules
{
    public class LocalizeInfragistics
    {
        public static void WpfControls()
        {
            ResourceManager rmObberaResources = ResourceHandler.GetResourceManager();

            // Demand throws when the resource manager is null, so no text is customized from a
            // missing source.
            Demand.That(rmObberaResources, "ResourceManager").IsNotNull();

            // Each call overrides the Infragistics resource string with that name by the localized
            // label; these three are the prompts of the fixed-field buttons.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_FixToFarEdgePromptProperty", Localize.GetText(rmObberaResources, "Label.RightBorder.Text"));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_FixToNearEdgePromptProperty", Localize.GetText(rmObberaResources, "Label.LeftBorder.Text"));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_UnfixPromptProperty", Localize.GetText(rmObberaResources, "Label.UnfixBorder.Text"));

            // Summary strings:
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Average_Name", Localize.GetText(rmObberaResources, "Label.Average.Text"));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Count_Name", Localize.GetText(rmObberaResources, "Label.Count.Text"));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Maximum_Name", Localize.GetText(rmObberaResources, "Label.Maximum.Text"));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Minimum_Name", Localize.GetText(rmObberaResources, "Label.Minimum.Text"));

            // TPA Localization:
            GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.Maximum.Text", Localize.GetText(rmObberaResources, "Label.Maximum.Text"));
            // The localizer keys are the resource keys themselves, so library code that asks for a
            // key such as Label.Maximum.Text gets the same text the grid summary uses;
            // StdDeviation goes only to this localizer.
            GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.Minimum.Text", Localize.GetText(rmObberaResources, "Label.Minimum.Text"));
            GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.Average.Text", Localize.GetText(rmObberaResources, "Label.Average.Text"));
            GalteDor.StringLocalizer.Instance.AddLocalizedString("Label.StdDeviation.Text", Localize.GetText(rmObberaResources, "Label.StdDeviation.Text"));


        }

        
    }
}
