namespace Belvevel.Models.Profile
{
    /// <summary>
    /// A city chosen in a form field; CityId 0 means none chosen.
    /// </summary>
    public class CityModel
    {
        public string CityName { get; set; }

        public int CityId { get; set; }
    }
}
