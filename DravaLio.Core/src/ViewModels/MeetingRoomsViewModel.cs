/*
 * Drives the meeting-room screen, which shows one of three views: the user's current booking, the
 * rooms near the device that are free for a chosen span, or a no-rooms view with the device's
 * position. Each OnResume resets the time range, re-subscribes to RoomBookedMessage and loads the
 * booking. The location watcher is started only when there is no booking. Every location fix
 * stores the position and runs LoadContent, which fetches nearby rooms, then their free slot
 * counts, and then filters them by the slider. Moving the slider changes the span in 30-minute
 * steps and re-filters the cached rooms without a new request.
 */
namespace DravaLio.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using DataAccess;
    using DataAccess.Entities;
    using Enumerations;
    using Galnolio.MvvmCross.Logger;
    using MvvmCross.Core.Navigation;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Localization;
    using MvvmCross.Platform.Exceptions;
    using MvvmCross.Plugins.Location;
    using MvvmCross.Plugins.Messenger;
    using Services;
    using IO.Swagger.Client;
    using IO.Swagger.Model;
    using Models;

    public class MeetingRoomsViewModel : DravaLioBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Started with a 10 m threshold when no booking exists. It is stopped once a booking is
        /// shown and on suspend.
        /// </summary>
        private readonly IMvxLocationWatcher watcher;

        private readonly ICallServiceDesk callServiceDesk;

        /// <summary>
        /// Used only to name the country in the no-rooms view.
        /// </summary>
        private IGeoLocatorService geoLocatorService;

        private IMvxMessenger messenger;

        private IMeetingRepository meetingRepository;

        /// <summary>
        /// Number of 30-minute slots wanted. It starts at 1 to match the 30-minute span that
        /// LoadHourRange sets.
        /// </summary>
        private int progressSlider = 1;

        #region Bindings

        private bool isMeetingListVisible;

        private bool isNoMeetingViewVisible;

        private bool isMeetingRoomBookedViewVisible;

        /// <summary>
        /// Text forms of the current coordinates, written by the CurrentLocation setter and used to
        /// build Localization.
        /// </summary>
        private string currentLocatioLatitiude;

        private string currentLocatioLongitude;

        private string meetingStartDateDisplay;

        private string meetingEndDateDisplay;

        /// <summary>
        /// Count of the rooms left after slot filtering, not of all nearby rooms.
        /// </summary>
        private int meetingFreeRoomsCounter;

        /// <summary>
        /// Filtered subset of allMeetingRooms that the list binds to, rebuilt on every filter pass.
        /// </summary>
        private ObservableCollection<MeetingRoomCell> meetingRooms;

        private string bookedRoomMessage;

        /// <summary>
        /// Its AppointmentId is the value DeleteMeeting sends when the booking is cancelled.
        /// </summary>
        private Meeting bookedMeeting;

        private string localization;

        private MvxGeoLocation currentLocation;

        private DateTime meetingStartDate;

        public DateTime meetingEndDate;
        #endregion

        #endregion

        #region Constructors

        public MeetingRoomsViewModel(
            IMvxNavigationService navigationService,
            IMvxLocationWatcher watcher,
            ICallServiceDesk callServiceDesk,
            IGeoLocatorService geoLocatorService,
            IMvxMessenger messenger,
            IMeetingRepository meetingRepository)
            : base(navigationService)
        {
            this.watcher = watcher;
            this.callServiceDesk = callServiceDesk;
            this.geoLocatorService = geoLocatorService;
            this.messenger = messenger;
            this.meetingRepository = meetingRepository;
        }
        
        #endregion

        #region Properties

        public bool IsMeetingListVisible
        {
            get
            {
                return this.isMeetingListVisible;
            }

            set
            {
                if (this.isMeetingListVisible == value)
                {
                    return;
                }

                this.isMeetingListVisible = value;
                this.RaisePropertyChanged("IsMeetingListVisible");
            }
        }

        public bool IsNoMeetingViewVisible
        {
            get
            {
                return this.isNoMeetingViewVisible;
            }

            set
            {
                if (this.isNoMeetingViewVisible == value)
                {
                    return;
                }

                this.isNoMeetingViewVisible = value;
                this.RaisePropertyChanged("IsNoMeetingViewVisible");
            }
        }

        public bool IsMeetingRoomBookedViewVisible
        {
            get
            {
                return this.isMeetingRoomBookedViewVisible;
            }

            set
            {
                if (this.isMeetingRoomBookedViewVisible == value)
                {
                    return;
                }

                this.isMeetingRoomBookedViewVisible = value;
                this.RaisePropertyChanged("IsMeetingRoomBookedViewVisible");
            }
        }

        public string CurrentLocatioLatitiude
        {
            get
            {
                return this.currentLocatioLatitiude;
            }

            set
            {
                if (string.Equals(this.currentLocatioLatitiude, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.currentLocatioLatitiude = value;
                this.RaisePropertyChanged("CurrentLocatioLatitiude");
            }
        }

        public string CurrentLocatioLongitude
        {
            get
            {
                return this.currentLocatioLongitude;
            }

            set
            {
                if (string.Equals(this.currentLocatioLongitude, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.currentLocatioLongitude = value;
                this.RaisePropertyChanged("CurrentLocatioLongitude");
            }
        }

        public string MeetingStartDateDisplay
        {
            get
            {
                return this.meetingStartDateDisplay;
            }

            set
            {
                if (string.Equals(this.meetingStartDateDisplay, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.meetingStartDateDisplay = value;
                this.RaisePropertyChanged("MeetingStartDateDisplay");
            }
        }

        public string MeetingEndDateDisplay
        {
            get
            {
                return this.meetingEndDateDisplay;
            }

            set
            {
                if (string.Equals(this.meetingEndDateDisplay, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.meetingEndDateDisplay = value;
                this.RaisePropertyChanged("MeetingEndDateDisplay");
            }
        }

        public int MeetingFreeRoomsCounter
        {
            get
            {
                return this.meetingFreeRoomsCounter;
            }

            set
            {
                if (this.meetingFreeRoomsCounter == value)
                {
                    return;
                }

                this.meetingFreeRoomsCounter = value;
                this.RaisePropertyChanged("MeetingFreeRoomsCounter");
            }
        }

        public ObservableCollection<MeetingRoomCell> MeetingRooms
        {
            get
            {
                return this.meetingRooms;
            }

            set
            {
                if (Equals(this.meetingRooms, value))
                {
                    return;
                }

                this.meetingRooms = value;
                this.RaisePropertyChanged("MeetingRooms");
            }
        }

        public string BookedRoomMessage
        {
            get
            {
                return this.bookedRoomMessage;
            }

            set
            {
                if (string.Equals(this.bookedRoomMessage, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.bookedRoomMessage = value;
                this.RaisePropertyChanged("BookedRoomMessage");
            }
        }

        public Meeting BookedMeeting
        {
            get
            {
                return this.bookedMeeting;
            }

            set
            {
                if (Equals(this.bookedMeeting, value))
                {
                    return;
                }

                this.bookedMeeting = value;
                this.RaisePropertyChanged("BookedMeeting");
            }
        }

        public string Localization
        {
            get
            {
                return this.localization;
            }

            set
            {
                if (string.Equals(this.localization, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                this.localization = value;
                this.RaisePropertyChanged("Localization");
            }
        }

        public MvxGeoLocation CurrentLocation
        {
            get
            {
                return this.currentLocation;
            }

            set
            {
                if (Equals(this.currentLocation, value))
                {
                    return;
                }

                this.SetProperty(ref this.currentLocation, value);
                // ToString uses the current culture, so these strings and Localization follow the
                // device locale; for example, 52.5 may read as "52,5".
                this.CurrentLocatioLatitiude = this.CurrentLocation.Coordinates.Latitude.ToString();
                this.CurrentLocatioLongitude = this.CurrentLocation.Coordinates.Longitude.ToString();
            }
        }

        public DateTime MeetingStartDate
        {
            get
            { 
                return this.meetingStartDate;
            }

            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(this.meetingStartDate, value))
                {
                    return;
                }
                  
                this.SetProperty(ref this.meetingStartDate, value);
                // "HH:mm" gives a 24-hour time, so a start of 2:30 PM displays as "14:30".
                this.MeetingStartDateDisplay = this.MeetingStartDate.ToString("HH:mm");

                // Raising a change for the command name makes bindings re-read
                // SelectedMeetingRoomCommand. The cached command reads the dates only when it
                // executes.
                RaisePropertyChanged("SelectedMeetingRoomCommand");
            }
        }

        public DateTime MeetingEndDate
        {
            get
            {
                return this.meetingEndDate;
            }

            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(this.meetingEndDate, value))
                {
                    return;
                }

                this.SetProperty(ref this.meetingEndDate, value);
                this.MeetingEndDateDisplay = this.MeetingEndDate.ToString("HH:mm");

                RaisePropertyChanged("SelectedMeetingRoomCommand");
            }
        }

        public int ProgressSlider
        {
            get
            {
                return this.progressSlider;
            }

            set
            {
                if (this.progressSlider == value)
                {
                    return;
                }
                this.SetProperty(ref this.progressSlider, value);
                // The end is derived from the start and the slot count. For example, a start of
                // 14:30 with value 3 gives 14:30 + 90 minutes = 16:00.
                MeetingEndDate = MeetingStartDate.Add(new TimeSpan(0, value * 30, 0));
                // Re-filters the already loaded rooms for the new slot count without contacting
                // the repository.
                this.OnProgressSliderChange();
            }
        }

        #region Commands
        ICommand selectedMeetingRoomCommand;
        public ICommand SelectedMeetingRoomCommand
        {
            get
            {
                return this.selectedMeetingRoomCommand = this.selectedMeetingRoomCommand ?? new MvxCommand<MeetingRoomCell>(cell =>
                {
                    // Start and end are read when the cell is tapped, so the booking screen gets
                    // the span currently set by the slider.
                    this.ShowViewModel<BookingMeetingRoomViewModel>(new { roomId = cell.Room.RoomId, roomName = cell.Room.Name, bookFrom = MeetingStartDate, bookTo = MeetingEndDate });
                });
            }
        }

        ICommand openContactCommand;
        public ICommand OpenContactCommand
        {
            get
            {
                return this.openContactCommand = this.openContactCommand ??
                        new MvxCommand(() =>
                    {
                        // Switches to the contact tab by message, the same way the home menu does.
                        this.messenger.Publish<ShowTabMessage>(new ShowTabMessage(this, MenuTab.MenuContact));
                    });
            }
        }


        ICommand cancelMeetingCommand;
        public ICommand CancelMeetingCommand
        {
            get
            {
                return cancelMeetingCommand = cancelMeetingCommand ??
                                              new MvxCommand(this.OnCancel);
            }
        }
        #endregion

        #endregion

        #region Life cycle

        public override void OnResume()
        {
            base.OnResume();

            // Room booked message subscription 

            if (this.messenger.HasSubscriptionsFor<RoomBookedMessage>() && this.roomBookedMessageSubscriptionToken != null)
            {
                // Dropping the previous token first means repeated resumes leave one
                // RoomBookedMessage handler rather than several.
                this.messenger.Unsubscribe<RoomBookedMessage>(this.roomBookedMessageSubscriptionToken);
            }

            // A strong reference keeps the handler alive in the messenger until it is unsubscribed
            // with this token. A booking made elsewhere then reloads the booking view.
            this.roomBookedMessageSubscriptionToken = this.messenger.Subscribe<RoomBookedMessage>((message) =>
            {
                this.RunInAsync(this.LoadBookedMeeting);
            }, MvxReference.Strong);

            // The hour range is reset before any rooms load, so filtering and booking use a span
            // starting at the rounded current time.
            this.LoadHourRange();
            this.RunInAsync(this.LoadMeeting);
        }

        public override void OnSuspend()
        {
            if (this.messenger.HasSubscriptionsFor<RoomBookedMessage>() && this.roomBookedMessageSubscriptionToken != null)
            {
                // Unsubscribing here and re-subscribing in OnResume means a hidden screen does not
                // react to bookings.
                this.messenger.Unsubscribe<RoomBookedMessage>(this.roomBookedMessageSubscriptionToken);
            }

            // Stopping the watcher means no further fixes start LoadContent while the screen is
            // suspended.
            this.StopLocationService();
            base.OnSuspend();
        }

        #endregion

        #region private methods

        private void OnCancel()
        {
            this.RunInAsync(this.DeleteMeeting);
        }

       
        private void OnProgressSliderChange()
        {
            this.ShowMeetingRoomsWithFreeSlots();
        }

         private async Task LoadMeeting()
        {
            // The booking is loaded first because hasRoomBooked, set inside it, decides whether
            // room search starts at all.
            await this.LoadBookedMeeting();

            // If the booking request throws before the flag is set, the flag keeps its previous
            // value. On a first visit that value is false, so location tracking starts.
            if (!this.hasRoomBooked)
            {
                this.RunOnMainThread(() =>
                {
                    this.StartLocationService();
                });
            }
        }

        /// <summary>
        /// Static with a count of one, so LoadContent calls from every instance run one at a time.
        /// WaitOne without a timeout blocks the calling thread until the slot is free and then
        /// returns true.
        /// </summary>
        private static Semaphore loadContentSemaphore = new Semaphore(1, 1);
        
        private async Task LoadContent()
        {
            try
            {
                if (loadContentSemaphore.WaitOne())
                {
                    this.ProgressView.Show();
                    // The order matters: free slots are requested for the IDs of the rooms just
                    // loaded, and filtering needs those slot counts.
                    await this.LoadAllAvailableMeetingRooms();
                    await this.LoadFreeMeetingRooms();

                    this.ShowMeetingRoomsWithFreeSlots();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here and not shown to the user. The finally block still hides
                // the progress view and frees the semaphore.
                Logger.Instance.Error(ex.ToString());
            }
            finally
            {
                this.ProgressView.Hide();
                loadContentSemaphore.Release();
            }
        }

        private void LoadHourRange()
        {
            // The start comes from DateTimeRounder applied to the current time, and the end is set
            // 30 minutes later, with the slider back at one slot to match.
            this.MeetingStartDate = DateTimeRounder.Round(DateTime.Now);
            this.MeetingEndDate = this.MeetingStartDate.Add(new TimeSpan(0, 30, 0));
            // If the slider had been moved, this also recalculates the end and re-filters the
            // cached rooms. If it is already 1, the setter returns early.
            this.ProgressSlider = 1;
        }

        /// <summary>
        /// Unfiltered cells for the latest location, replaced on every load; MeetingRooms shows the
        /// subset with enough slots.
        /// </summary>
        private List<MeetingRoomCell> allMeetingRooms = new List<MeetingRoomCell>();
        /// <summary>
        /// Null until the first OnResume subscribes.
        /// </summary>
        private MvxSubscriptionToken roomBookedMessageSubscriptionToken;
        /// <summary>
        /// Written by LoadBookedMeeting and DeleteMeeting, and read by LoadMeeting to decide
        /// whether to start location tracking.
        /// </summary>
        private bool hasRoomBooked = false;

        private async Task LoadAllAvailableMeetingRooms()
        {
            try
            {
                // Cleared before the request, so after a failure or an empty result the rooms of
                // an earlier location are not filtered again.
                this.allMeetingRooms = new List<MeetingRoomCell>();
                // Coordinates are narrowed to float for the request, which keeps about seven
                // significant digits.
                var rooms = await this.meetingRepository.GetMeetingRooms(Convert.ToSingle(this.CurrentLocation.Coordinates.Latitude), Convert.ToSingle(this.CurrentLocation.Coordinates.Longitude));

                if (rooms != null && rooms.Count > 0)
                {
                    this.IsMeetingListVisible = true;
                    this.IsNoMeetingViewVisible = false;
                    this.IsMeetingRoomBookedViewVisible = false;

                    // Filled aside and then assigned whole, so a slider change on the main thread
                    // never enumerates a list that is still being filled.
                    var meetingRoomCells = new List<MeetingRoomCell>();
                    foreach (MeetingOfficeRoomModel meetingRoom in rooms)
                    {
                        meetingRoomCells.Add(new MeetingRoomCell(this.Translator, meetingRoom));
                    }

                    this.allMeetingRooms = meetingRoomCells;
                }
                else
                {
                    this.IsMeetingListVisible = false;
                    this.IsNoMeetingViewVisible = true;
                    this.IsMeetingRoomBookedViewVisible = false;
                    // The counter is zeroed here because ShowMeetingRoomsWithFreeSlots recomputes
                    // it only after this method returns.
                    this.MeetingFreeRoomsCounter = 0;

                    var country = await this.geoLocatorService.GetCountryFromCurrentLocation(this.CurrentLocation.Coordinates.Latitude, this.currentLocation.Coordinates.Longitude);
                    // With a country name the text reads "Country: 52.23, 21.01". Without one it
                    // reads "52.23, 21.01".
                    this.Localization = string.IsNullOrEmpty(country) ?
                                      string.Format("{0}, {1}", this.CurrentLocatioLatitiude, this.CurrentLocatioLongitude) :
                                      string.Format("{0}: {1}, {2}", country, this.CurrentLocatioLatitiude, this.CurrentLocatioLongitude);
                }
            }
            catch (ApiException ex)
            {
                // The retry repeats the whole location-based room request.
                bool needToHandle = await HandleApiException(ex, null, LoadAllAvailableMeetingRooms);
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                this.ExceptionHandler(ex);
            }
        }

        private async Task LoadFreeMeetingRooms()
        {
            try
            {
                // Never null, as the field starts as an empty list; it may be empty and still be
                // sent.
                if (this.allMeetingRooms != null)
                {
                    // IDs of all loaded rooms go into a single availability request. Cells without
                    // a Room are skipped and logged.
                    var meetingRoomIds = new List<string>();
                    foreach (var meetingRoom in this.allMeetingRooms)
                    {
                        if (meetingRoom.Room != null)
                        {
                            meetingRoomIds.Add(meetingRoom.Room.RoomId);
                        }
                        else
                        {
                            Logger.Instance.Warning("LoadFreeMeetingRooms: empty room.Room in allMeetingRooms ");
                        }
                    }

                    var availableRooms = await this.meetingRepository.GetAvailableRooms(meetingRoomIds);

                    if (availableRooms != null && availableRooms.Count > 0)
                    {
                        foreach (GetMeetingAvailableRoomsOutputModel availableMeetingRoom in availableRooms)
                        {
                            // Each availability result is matched by RoomId to the first cell with
                            // that ID. Results with no matching cell are ignored.
                            var meetingRoom = this.allMeetingRooms.FirstOrDefault(r => r.Room != null && r.Room.RoomId == availableMeetingRoom.RoomId);

                            if (meetingRoom != null)
                            {
                                // The slot count is stored as text, for example 4 becomes "4". A
                                // missing count stays null, and the filter then treats that room
                                // as not free.
                                meetingRoom.AvailableSlots = availableMeetingRoom.SlotsAvailable?.ToString();
                            }
                        }
                    }
                }
            }
            catch (ApiException ex)
            {
                bool needToHandle = await HandleApiException(ex, null, LoadFreeMeetingRooms);
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                // This check only adds a log line before the generic handler runs.
                if (this.allMeetingRooms == null)
                {
                    Logger.Instance.Warning("LoadFreeMeetingRooms: allMeetingRooms is null");
                }
                this.ExceptionHandler(ex);
            }
        }

        private void ShowMeetingRoomsWithFreeSlots()
        {
            // Runs on the main thread because it replaces and fills the bound MeetingRooms
            // collection.
            this.RunOnMainThread(() =>
            {

                this.MeetingRooms = new ObservableCollection<MeetingRoomCell>();

                foreach (var cell in this.allMeetingRooms.Where(r => r.AvailableSlots != null && r.AvailableSlots != ""))
                {
                    // A room stays in the list when its free slot count covers the slider value.
                    // With slider 2 (one hour), rooms with "1", "2" and "5" give two rooms and a
                    // counter of 2.
                    if (int.Parse(cell.AvailableSlots) >= this.ProgressSlider)
                    {
                        this.MeetingRooms.Add(cell);
                    }
                }

                this.MeetingFreeRoomsCounter = this.MeetingRooms.Count;
            });
        }

        private async Task DeleteMeeting()
        {
            try
            {
                Logger.Instance.Info(string.Format("MeetingRoomsViewModel: reservation to delete - {0}", this.BookedMeeting.AppointmentId));
                // Cancels the booking loaded by LoadBookedMeeting, identified by its
                // AppointmentId.
                await this.meetingRepository.DeleteMeeting(this.BookedMeeting.AppointmentId);

                this.RunOnMainThread(() =>
                {
                    hasRoomBooked = false;

                    this.IsMeetingRoomBookedViewVisible = false;
                    // Restarting the watcher makes the next fix run LoadContent. That load sets
                    // the list or no-rooms view, which stays hidden until then.
                    this.StartLocationService();
                });
            }
            catch (ApiException ex)
            {
                bool needToHandle = await HandleApiException(ex, null, DeleteMeeting);
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                this.ExceptionHandler(ex);
            }
        }

        private async Task LoadBookedMeeting()
        {
            try
            {
                // A null response means no current booking. In that case the visible views are
                // left unchanged here.
                Meeting response = await this.meetingRepository.GetMeeting();
                // Set before the UI update so LoadMeeting, checking right after the await, starts
                // location tracking only when there is no booking (any longer).
                hasRoomBooked = response != null;
                if (response != null)
                {
                    this.RunOnMainThread(() =>
                    {
                        this.BookedMeeting = response;
                        // The translated message receives the booking's end time as "HH:mm", for
                        // example "15:00".
                        this.BookedRoomMessage = this.Translator.GetText("MeetingRoomRoomBookedMessage", this.BookedMeeting.EndDate.ToString("HH:mm"));
                        this.IsMeetingRoomBookedViewVisible = true;
                        this.IsMeetingListVisible = false;
                        this.IsNoMeetingViewVisible = false;

                        // Stopped while a booking is shown, so location fixes do not load rooms
                        // behind the booking view.
                        this.StopLocationService();
                    });
                }
            }
            catch (ApiException ex)
            {
                bool needToHandle = await HandleApiException(ex, null, LoadBookedMeeting);
                if (needToHandle)
                {
                    ApiExceptionHandler(ex);
                }
            }
            catch (Exception ex)
            {
                this.ExceptionHandler(ex);
            }
        }

        #region location

        private void StartLocationService()
        {
            try
            {
                MvxLocationOptions options = new MvxLocationOptions();
                // The watcher reports a new fix only after about 10 m of movement, which limits
                // how often LoadContent reloads rooms.
                options.MovementThresholdInM = 10;
                this.watcher.Start(options, this.OnLocationChanged, this.OnLocationError);
            }
            catch(Exception ex)
            {
                // A start failure is only logged. No fix then arrives, and because LoadContent
                // runs only from OnLocationChanged, no rooms load.
                Logger.Instance.Error(string.Format("MeetingRoomsViewModel.StartLocationService watcher.Start error: {0}.", ex));
            }
        }

        private void StopLocationService()
        {
            this.watcher.Stop();
        }

        private void OnLocationChanged(MvxGeoLocation coordinate)
        {
            // The location is stored before LoadContent runs, because the room request reads its
            // coordinates from CurrentLocation.
            this.CurrentLocation = coordinate;
            this.RunInAsync(this.LoadContent);
        }

        private void OnLocationError(MvxLocationError error)
        {
            // Location errors are only logged, and the views keep whatever they last showed.
            Logger.Instance.Error(string.Format("MeetingRoomsViewModel.StartLocationService failes. Error: {0}.", error));
        }

        #endregion location
        #endregion
    }
}
