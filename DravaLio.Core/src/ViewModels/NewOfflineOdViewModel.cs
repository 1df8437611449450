/*
 * Drives a form for creating or editing a disturbance record with a title, description, workaround
 * and one of three statuses. Init sets the mode. An id of 0 leaves the form empty for a new
 * record; any other id fills the fields and maps the status text back to a cell with GetStatus.
 * OnResume then picks the toolbar title from that mode. Save checks the form, turns the selected
 * cell's Id into a ContactInputModel.StatusEnum, and then either adds the record and shows it in
 * OperationalDisturbancesViewModel, or updates it and replaces ViewState.DetailsModel. Both paths
 * publish RefreshDisturbanceListMessage and close this view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLio.Core.Messages;
using DravaLio.Core.Models;
using DravaLio.DataAccess;
using IO.Swagger.Model;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using IO.Swagger.Client;
using DravaLio.Core.Extensions;

namespace DravaLio.Core.ViewModels
{
	public class NewOfflineOdViewModel : DravaLioBaseViewModel
	{
		private IMvxMessenger messenger;
		private IDisturbanceRepository disturbanceRepository;
		/// <summary>
		/// Null means a new record. Init sets it, and OnResume and Save read it to choose between
		/// the add and update paths.
		/// </summary>
		private int? id;

		private string toolbarTitle;
		private string title;
		private string description;
		private string workaround;
		private ObservableCollection<StatusCell> statuses;
		private StatusCell statusSelected;

		private ICommand changeItemSelectedCommand;
		private ICommand saveCommand;

	public string ToolbarTitle
		{
			get
			{
				return toolbarTitle;
			}
			set
			{
				if (string.Equals(toolbarTitle, value, StringComparison.Ordinal))
				{
					return;
				}

				toolbarTitle = value;
				RaisePropertyChanged("ToolbarTitle");
			}
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				if (string.Equals(title, value, StringComparison.Ordinal))
				{
					return;
				}

				title = value;
				RaisePropertyChanged("Title");
			}
		}

		public string Description
		{
			get 
			{
				return description;
			}
			set
			{
				if (string.Equals(description, value, StringComparison.Ordinal))
				{
					return;
				}

				description = value;
				RaisePropertyChanged("Description");
			}
		}

		public string Workaround
		{
			get 
			{
				return workaround;
			}
			set
			{
				if (string.Equals(workaround, value, StringComparison.Ordinal))
				{
					return;
				}

				workaround = value;
				RaisePropertyChanged("Workaround");
			}
		}

		public ObservableCollection<StatusCell> Statuses
		{
			get 
			{ 
				return statuses;
			}
			set
			{
				if (Equals(statuses, value))
				{
					return;
				}

				statuses = value;
				RaisePropertyChanged("Statuses");
			}
		}

		public StatusCell StatusSelected
		{
			get 
			{ 
				return statusSelected;
			}
			set 
			{
				if (Equals(statusSelected, value))
				{
					return;
				}

				statusSelected = value;
				RaisePropertyChanged("StatusSelected");
			}
		}

		/// <summary>
		/// Sets StatusSelected to the tapped cell. Passing null clears the selection, and Save then
		/// refuses with an alert.
		/// </summary>
		private ICommand ChangeItemSelectedCommand
		{
			get
			{
				return changeItemSelectedCommand ?? (changeItemSelectedCommand = new MvxCommand<StatusCell>
					(
						(StatusCell cell) =>
						{
						    StatusSelected = cell;
						}
                    ));
			}
		}

		public ICommand SaveCommand
		{
			get 
			{
				// Save catches its own exceptions and hides the progress view in its finally
				// block, so the command only has to start it through RunInAsync.
				return saveCommand ?? (saveCommand = new MvxCommand(() => RunInAsync<Task>(Save)));
			}
		}

		public NewOfflineOdViewModel(IMvxNavigationService navigationService, IMvxMessenger messenger,
		                            IDisturbanceRepository disturbanceRepository) : base(navigationService)
		{
			this.messenger = messenger;
			this.disturbanceRepository = disturbanceRepository;

			// Save reads the Ids 0, 1 and 2 and GetStatus produces them, so they must stay fixed;
			// only the Names are translated.
			Statuses = new ObservableCollection<StatusCell>() 
			{ 
				new StatusCell() { Id= 0, Name = Translator.GetText("NewOfflineOdProblem") },
				new StatusCell() { Id = 1, Name = Translator.GetText("NewOfflineOdSolvedWithWorkaround") },
				new StatusCell() { Id = 2, Name = Translator.GetText("NewOfflineOdSolved") }
			};

		}

		/// <summary>
		/// With id 0 the method returns at once, so title, description, workaround and status are
		/// ignored and the form stays blank. Any other id sends Save down the update path, and a
		/// status text GetStatus does not recognise leaves StatusSelected null.
		/// </summary>
		public void Init(int id, string title, string description, string workaround, string status)
		{
			if (id == default(int))
			{
				this.id = null;
				return;
			}

			this.id = id;
			Title = title;
			Description = description;
			Workaround = workaround;

			StatusSelected = GetStatus(status);
		}

		public override void OnResume()
		{
			base.OnResume();

			// The title is set on every resume, not in Init, so it always follows id: null gives
			// the new-record title and a value gives the edit title.
			ToolbarTitle = id == null ? Translator.GetText("NewOfflineOdToolbarTitle") :
                                        Translator.GetText("NewOfflineOdToolbarTitleEdit");
		}

		private async Task Save()
		{
			ProgressView.Show();

			try
			{
				// A missing title or status shows one alert and stops, and the finally block still
				// hides the progress view. A title made only of spaces passes, since only null or
				// empty is rejected.
				if (string.IsNullOrEmpty(Title) || StatusSelected == null)
				{
					RunOnMainThread(() =>
					{
						Notificator.ShowAlert(Translator.GetText("OperationalDisturbancesEmptyError"));
					});

					return;
				}

                // The status is found by the selected cell's Id (0, 1 and 2 as in Statuses), so
                // it does not depend on the language of the cell's Name.
                var status = default(ContactInputModel.StatusEnum);
				if (StatusSelected.Id == 0)
				{
					status = ContactInputModel.StatusEnum.Problem;
				}
				else if (StatusSelected.Id == 2)
				{
					status = ContactInputModel.StatusEnum.Solved;
				}
				else if (StatusSelected.Id == 1)
				{
					status = ContactInputModel.StatusEnum.SolvedWorkaround;
				}

				if (id == null)
				{
					var newDisturbance = await disturbanceRepository.AddDisturbance(Title, Description, Workaround, status);
					// The new record's Id and ListItemId are read with .Value. If the repository
					// returns either as null, that throws InvalidOperationException, which the
					// general catch passes to ExceptionHandler.
					ShowViewModel<OperationalDisturbancesViewModel>(new { id = newDisturbance.Id.Value, listItemId = newDisturbance.ListItemId.Value });
				}
				else
				{
					await disturbanceRepository.UpdateDisturbance((int)id, Title, Description, Workaround, status);
					// After an edit the shared details model is replaced so the details screen
					// shows the new values without reloading, and its Status stores the status in
					// the form GetStatus reads back, whatever the language.
					ViewState.DetailsModel = new DisturbanceDetailsModel()
					{ 
						Id = (int)id,
						Title = Title,
						Description = Description,
						Workaround = Workaround,
						Status = status.ToString().SplitCamelCase().OnlyFirstLetterToUpper()
					};
				}

				// Both add and update reach this point, so in both modes the list is refreshed and
				// the form closed. A failed check or an exception skips both steps.
				messenger.Publish(new RefreshDisturbanceListMessage(this));
				Close(this);
			}
			catch (ApiException ex)
			{
				// Save itself is handed to HandleApiException, and ApiExceptionHandler is called
				// only when that call returns true.
				if (await HandleApiException(ex, null, Save))
				{
					ApiExceptionHandler(ex);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandler(ex);
			}
			finally
			{
				ProgressView.Hide();
			}
		}

		/// <summary>
		/// Turns stored status text into a new StatusCell with the matching Id and translated Name;
		/// the cell is a new instance, not an item of Statuses. Null, empty or whitespace text
		/// counts as Problem. Problem and Solved are compared with the enum's plain ToString, and
		/// SolvedWorkaround with its SplitCamelCase and OnlyFirstLetterToUpper form. Any other text
		/// gives null, which Save treats as no status.
		/// </summary>
		private StatusCell GetStatus(string status)
		{
			if (string.IsNullOrEmpty(status) || string.IsNullOrWhiteSpace(status)
				|| status == ContactInputModel.StatusEnum.Problem.ToString())
            {
                return new StatusCell() { Id = 0, Name = Translator.GetText("NewOfflineOdProblem") };
            }
            else if (status == ContactInputModel.StatusEnum.SolvedWorkaround.ToString().SplitCamelCase().OnlyFirstLetterToUpper())
            {
                return new StatusCell() { Id = 1, Name = Translator.GetText("NewOfflineOdSolvedWithWorkaround") };
			}
            else if (status == ContactInputModel.StatusEnum.Solved.ToString())
            {
                return new StatusCell() { Id = 2, Name = Translator.GetText("NewOfflineOdSolved") };
            }

			return null;
		}
	}
}
