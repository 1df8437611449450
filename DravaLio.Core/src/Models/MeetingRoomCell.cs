/*
 * Display model for one meeting room: it joins location and name into a label, picks singular or
 * plural translated capacity text, and reports Skype availability.
 */
using Galnolio.MvvmCross.TranslatePlugin;
using IO.Swagger.Model;

namespace DravaLio.Core.Models
{
    public class MeetingRoomCell
    {
        public ITranslatePlugin Translator { get; set; }

        public MeetingOfficeRoomModel Room { get; set; }

        public string AvailableSlots { get; set; }

        public string MeetingRoomLabel => $"{Room.Location} : {Room.Name}";

        /// <summary>
        /// Only a capacity of exactly 1 uses the singular key; 0, 5 and a null capacity all use the
        /// plural key.
        /// </summary>
        public string PeopleLabel => Room.Capacity != 1 ? Translator.GetText("MeetingRoomPersons", Room.Capacity) : Translator.GetText("MeetingRoomPerson", Room.Capacity);

        /// <summary>
        /// A missing S4BFacilities flag counts as false.
        /// </summary>
        public bool IsSkypeAvailable => Room.S4BFacilities ?? false;

        public MeetingRoomCell(ITranslatePlugin translator, MeetingOfficeRoomModel roomModel)
        {
            Translator = translator;
            Room = roomModel;
        }
    }
}
