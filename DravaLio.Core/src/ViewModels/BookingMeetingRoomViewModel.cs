/*
 * Backs a confirm dialog for booking a meeting room over a time slot. Init must run first: it
 * stores the room id and the slot and fills the title and message shown to the user. The accept
 * command saves the meeting through the repository, announces it with a RoomBookedMessage and
 * closes the dialog; the close command only closes it. API errors go to the base class handlers.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using DravaLio.Core.Enumerations;
using IO.Swagger.Client;
using Galnolio.MvvmCross.Logger;
using IO.Swagger.Api;
using DravaLio.DataAccess;
using Galnolio.DataAccess;

namespace DravaLio.Core.ViewModels
{
    public class BookingMeetingRoomViewModel : DravaLioBaseViewModel
    {
        private readonly IMeetingRepository meetingRepository;

        private readonly IMvxMessenger messenger;

        private string roomId;

        private DateTime bookTo;
        private DateTime bookFrom;

        private string title;
        /// <summary>
        /// The setter skips the change notification when the new value matches ordinally, so
        /// bindings are not refreshed when nothing changed.
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string message;
        public string Message
        {
            get { return message; }
            set
            {
                if (string.Equals(message, value, StringComparison.Ordinal))
                    return;
                message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        private ICommand closeCommand;
        /// <summary>
        /// Commands are created on first access and cached, so repeated bindings get the same
        /// instance.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new MvxCommand(() => NavigationService.Close(this));
                }
                return closeCommand;
            }
        }

        private ICommand acceptCommand;
        public ICommand AcceptCommand
        {
            get
            {
                if (acceptCommand == null)
                    acceptCommand = new MvxCommand(OnAccept);

                return acceptCommand;
            }
        }

        public BookingMeetingRoomViewModel(IMvxNavigationService navigationService,
            IMeetingRepository meetingRepository,
            IMvxMessenger messenger) : base(navigationService)
        {
            this.meetingRepository = meetingRepository;
            this.messenger = messenger;
        }

        public void Init(string roomName, DateTime bookFrom, DateTime bookTo, string roomId)
        {
            this.roomId = roomId;
            this.bookTo = bookTo;
            this.bookFrom = bookFrom;

            // The room name becomes Title, which SaveMeeting also sends as the meeting title; the
            // message shows the slot as 24-hour times, e.g. 14:00 and 14:30.
            this.Title = roomName;
            this.Message = Translator.GetText(@"MeetingRoomBookingDialogMessage", bookFrom.ToString("HH:mm"), bookTo.ToString("HH:mm"));
        }

        private void OnAccept()
        {
            this.RunInAsync(SaveMeeting);
        }

        private async Task SaveMeeting()
        {
            try
            {
                // The repository returns the new reservation id, used here only for logging; the
                // message is published before the dialog closes, so listeners hear of the booking
                // first.
                string id = await meetingRepository.AddMeeting(roomId, bookFrom, bookTo, Title);

                Logger.Instance.Info(string.Format("BookingMeetingRoomViewModel: reservation id - {0}", id));

                this.messenger.Publish<RoomBookedMessage>(new RoomBookedMessage(this));
                NavigationService.Close(this);
            }
            catch (ApiException ex) {
                // SaveMeeting passes itself to HandleApiException, and ApiExceptionHandler is also
                // called only when that returns true.
                if (await this.HandleApiException(ex, null, SaveMeeting)) 
                    this.ApiExceptionHandler(ex, null); }
            catch (Exception ex) { this.ExceptionHandler(ex, null); }
        }
    }
}
