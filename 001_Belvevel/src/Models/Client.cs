/*
 * Client record carrying login, personal, claim and signature data, with an Address, opposing
 * counsel and custom fields that the constructor creates empty. The signature is held in two
 * forms: a JSON string of points, which SignaturePoints parses lazily and rewrites whenever it is
 * set, and raw image bytes, which are exposed to the UI as a Xamarin.Forms image source. Both
 * image properties are left out of JSON serialization.
 */
using Belvevel.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Xamarin.Forms;

namespace Belvevel.Models
{
    public class Client : BaseModel, ISignature, IContact
    {
        public Client()
        {
            Address = new Address();
            OpposingCounsel = new Counsel();
            Roles = new List<string>();
            CustomFields = new HashSet<CustomField>();
        }

        [Required]
        public string Name { get; set; }

        public string Number { get; set; } // external number or id

        [Required]
        public string Email { get; set; }

        public string UserName { get; set; } // maps to Email

        public string SocialId { get; set; }
        public List<string> Roles { get; set; }
        public bool Enabled { get; set; }
        public AccountStatus Status { get; set; }
        public string Password { get; set; }

        public String Title { get; set; }
        public String PhoneNumber { get; set; }
        public String Sin { get; set; }
        public String MaritalStatus { get; set; }
        public DateTime DateOfBirth { get; set; }
        public String Gender { get; set; }
        public String DriverLicense { get; set; }
        public DateTime DateOfLoss { get; set; }
        public String LicensePlate { get; set; }
        public String MatterNumber { get; set; }
        public String ClaimNumber { get; set; }
        public String InsuranceCompanyName { get; set; }
        public String ABAdjusterName { get; set; }
        public String SignaturePointsString { get; set; }

        /// <summary>
        /// Caches the parsed array; it stays null until SignaturePoints is set or is read while the
        /// string is non-empty.
        /// </summary>
        private Point[] _points;
        public Point[] SignaturePoints
        {
            // Parses only while the cache is null, so once _points is filled, later changes to
            // SignaturePointsString are not reflected here.
            get => _points ?? (_points = !string.IsNullOrEmpty(SignaturePointsString) ? JsonConvert.DeserializeObject<Point[]>(SignaturePointsString) : _points);
            set
            {
                _points = value;
                // Setting null stores the JSON text "null", which parses back to null.
                SignaturePointsString = JsonConvert.SerializeObject(_points);
            }
        }

        public byte[] Signature { get; set; }
        public Address Address { get; set; }
        public Counsel OpposingCounsel { get; set; }
        public ICollection<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Each access builds a new Image from the current signature bytes.
        /// </summary>
        [JsonIgnore]
        public Image ClientSignature => new Image { Source = SignatureImagePath };

        /// <summary>
        /// Each read creates a new ImageSource whose stream wraps the current byte array; null or
        /// empty bytes yield null.
        /// </summary>
        [JsonIgnore]
        public ImageSource SignatureImagePath
            => Signature != null && Signature.Length > 0 ? ImageSource.FromStream(() => new MemoryStream(Signature)) : null;
    }
}
