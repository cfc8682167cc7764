/*
 * Collects a channel's critical errors in a bindable collection, lets single errors be dismissed,
 * and reports several error-state flags. It is pointed at a recorder through UpdateSoapClient with
 * an endpoint, an address and a channel, and must be disposed.
 */
using System;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelCriticalErrorsService : IDisposable
    {
        bool HasCriticalErrors { get; }

        bool HasSignalErrorOnly { get; }

        bool HadSignalErrorOnly { get; }

        BindableCollection<ICriticalError> CriticalErrorCollection { get; }

        bool IsOpen { get; set; }

        void UpdateSoapClient(string soapEndpoint, string soapAddress, IChannel channel);

        void DismissCriticalError(ICriticalError criticalError);

        void RecorderHasSoapCommunicationErrors();
    }
}
