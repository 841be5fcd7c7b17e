/*
 * Holds the title, status text, date, step state and progress of one tracker step, and raises
 * PropertyChanged from each setter so that bound controls refresh whenever the step is edited.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Syncfusion.XForms.ProgressBar;

namespace Belvevel.Models
{
    /// <summary>
    /// One step of a file's status tracker; edited in place, so every change is notified.
    /// </summary>
    public class StatusTrackingModel : INotifyPropertyChanged
    {
        private string _title, _titleStatus, _date;
        private StepStatus _stepStatus;
        private double _progressValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get => _title; set => Set(ref _title, value); }
        public string TitleStatus { get => _titleStatus; set => Set(ref _titleStatus, value); }
        public string Date { get => _date; set => Set(ref _date, value); }
        public StepStatus StepStatus { get => _stepStatus; set => Set(ref _stepStatus, value); }
        public double ProgressValue { get => _progressValue; set => Set(ref _progressValue, value); }

        /// <summary>
        /// Assigns first, then raises PropertyChanged with the calling property's name, which
        /// CallerMemberName fills in; it notifies even when the new value equals the old one.
        /// </summary>
        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
