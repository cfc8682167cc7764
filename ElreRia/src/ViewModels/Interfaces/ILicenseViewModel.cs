namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// License screen; DoNotShowAgain is offered only when IsDoNotShowAgainVisible is true.
    /// </summary>
    public interface ILicenseViewModel
    {
        bool IsDoNotShowAgainVisible { get; }
        bool DoNotShowAgain { get; set; }

        void Accept();

        void Cancel();
    }
}
