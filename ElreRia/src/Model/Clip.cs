/*
 * Bindable state of one clip for the UI: ids, name and number, timecodes, duration, state text,
 * error and warnings, and flags that enable actions such as stopping, opening details or recording
 * again. Each value sits in a private field behind a property whose setter raises a change notice
 * through PropertyChangedBase. Most setters return early when the value is unchanged. Warnings and
 * CanStopClip behave differently, as noted at each of them. The class only stores values and
 * derives no property from another, so callers must keep related ones consistent.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;


namespace ElreRia.Model
{
    public class Clip : PropertyChangedBase, IClip
    {
        /// <summary>
        /// Each field is written only by its own property's setter, so any change made through the
        /// property also raises its notice.
        /// </summary>
        private bool _canOpenClipDetails;
        private bool _hasWarnings;
        private bool _canStopClip;
        private DateTime _dateCreated;
        private string _duration;
        private string _errorMessage;
        private string _framesToHead;
        private string _id;
        private string _name;
        private string _number;
        private string _outTimecode;
        private string _startTimecode;
        private string _state;
        private string _timeToHead;
        private bool _isCameraClip;
        private bool _canRecordAgainClip;
        private List<string> _warnings;

        public string Id
        {
            get => _id;
            set
            {
                // String == compares contents, so assigning equal text held in a different string
                // instance raises no notice.
                if (value == _id) return;
                _id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        public List<string> Warnings
        {
            get => _warnings;
            set
            {
                // This check compares references, not contents. Adding to or removing from the
                // current list raises no notice, while assigning a new list with the same items
                // does. Bindings therefore see list changes only when a new instance is assigned.
                if (ReferenceEquals(value, _warnings)) return; 
                _warnings = value;
                NotifyOfPropertyChange(() => Warnings);
            }
        }

        public string Number
        {
            get => _number;
            set
            {
                if (value == _number) return;
                _number = value;
                NotifyOfPropertyChange(() => Number);
            }
        }


        /// <summary>
        /// Timecodes and Duration are kept as plain strings. Nothing here parses them or checks
        /// their format.
        /// </summary>
        public string StartTimecode
        {
            get => _startTimecode;
            set
            {
                if (value == _startTimecode) return;
                _startTimecode = value;
                NotifyOfPropertyChange(() => StartTimecode);
            }
        }

        public DateTime DateCreated
        {
            get => _dateCreated;
            set
            {
                // DateTime.Equals compares ticks only, so two values that differ only in Kind
                // count as equal and raise no notice.
                if (value.Equals(_dateCreated)) return;
                _dateCreated = value;
                NotifyOfPropertyChange(() => DateCreated);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (value == _name) return;
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Duration
        {
            get => _duration;
            set
            {
                if (value == _duration) return;
                _duration = value;
                NotifyOfPropertyChange(() => Duration);
            }
        }

        public string OutTimecode
        {
            get => _outTimecode;
            set
            {
                if (value == _outTimecode) return;
                _outTimecode = value;
                NotifyOfPropertyChange(() => OutTimecode);
            }
        }

        /// <summary>
        /// State is free text. The class does not check it against a fixed set of values or link it
        /// to the Can* flags.
        /// </summary>
        public string State
        {
            get => _state;
            set
            {
                if (value == _state) return;
                _state = value;
                NotifyOfPropertyChange(() => State);
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                if (value == _errorMessage) return;
                _errorMessage = value;
                NotifyOfPropertyChange(() => ErrorMessage);
            }
        }

        /// <summary>
        /// FramesToHead and TimeToHead are separate strings. Setting one does not update the other.
        /// </summary>
        public string FramesToHead
        {
            get => _framesToHead;
            set
            {
                if (value == _framesToHead) return;
                _framesToHead = value;
                NotifyOfPropertyChange(() => FramesToHead);
            }
        }

        public bool IsCameraClip
        {
            get => _isCameraClip;
            set
            {
                if (value == _isCameraClip) return;
                _isCameraClip = value;
                NotifyOfPropertyChange(() => IsCameraClip);
            }
        }

        public string TimeToHead
        {
            get => _timeToHead;
            set
            {
                if (value == _timeToHead) return;
                _timeToHead = value;
                NotifyOfPropertyChange(() => TimeToHead);
            }
        }

        public bool CanStopClip
        {
            get => _canStopClip;
            set
            {
                // This setter has no equality guard, unlike the others. Every assignment, even of
                // the current value, raises a CanStopClip notice.
                _canStopClip = value;
                NotifyOfPropertyChange(() => CanStopClip);
            }
        }

        /// <summary>
        /// HasWarnings is set apart from Warnings. Assigning a list, empty or not, does not change
        /// this flag, so the two can disagree unless both are set.
        /// </summary>
        public bool HasWarnings
        {
           
            get => _hasWarnings;
            set
            {
                if (value == _hasWarnings) return;
                _hasWarnings = value;
                NotifyOfPropertyChange(() => HasWarnings);
            }
        }

        public bool CanOpenClipDetails
        {
            get => _canOpenClipDetails;
            set
            {
                if (value == _canOpenClipDetails) return;
                _canOpenClipDetails = value;
                NotifyOfPropertyChange(() => CanOpenClipDetails);
            }
        }

        public bool CanRecordAgainClip
        {
            get => _canRecordAgainClip;
            set
            {
                if (value == _canRecordAgainClip) return;
                _canRecordAgainClip = value;
                NotifyOfPropertyChange(() => CanRecordAgainClip);
            }
        }
    }
}
