/*
 * Shows the terms and conditions: Accept closes the screen with a true result and Cancel with
 * false, and the do-not-show-again option is offered only when the terms are not forced to show
 * every time.
 */
using Caliburn.Micro;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class LicenseViewModel : Screen, ILicenseViewModel
    {
	    private bool _isDoNotShowAgainVisible;

        public LicenseViewModel(bool alwaysShowTermsAndConditions)
        {
	        IsDoNotShowAgainVisible = !alwaysShowTermsAndConditions;
        }

	    public bool IsDoNotShowAgainVisible
		{
			get { return _isDoNotShowAgainVisible; }
			private set
			{
				if (value == _isDoNotShowAgainVisible) return;
				_isDoNotShowAgainVisible = value;
				NotifyOfPropertyChange(() => IsDoNotShowAgainVisible);
			}
		}

		public bool DoNotShowAgain { get; set; }		

		public void Accept()
        {
            TryCloseAsync(true);
        }

        public void Cancel()
        {
            TryCloseAsync(false);
        }
    }
}
