namespace GalteDor
{
    /// <summary>The library's label.</summary>
    public class Label : System.Windows.Controls.Label
    {
    }

    /// <summary>The label heading a dialog.</summary>
    public class TitleLabel : Label
    {
    }

    /// <summary>The library's button.</summary>
    public class Button : System.Windows.Controls.Button
    {
    }

    /// <summary>The round button of a main page (see HoverAndNotifyBehavior).</summary>
    public class ObberaMainPageButton : Button
    {
    }

    /// <summary>The button of ObberaTaskbarExt.</summary>
    public class ObberaMainTaskBarButtonExt : ObberaMainTaskBarButton
    {
    }
}
