using System;

using Xamarin.Forms;

namespace Belvevel.Models
{
    // NOTE: Use BindableObject rather than INotifyChanged
    //  - Xamarin.Forms
    /// <summary>
    /// Base class for models
    /// </summary>
    public class BaseModel : BindableObject
    {
        /// <summary>
        /// Registration treats a null or empty Id as not created.
        /// </summary>
        public string Id { get; set; }

        // This identifies the business unit where the entity belongs.
        public String BusinessUnitId { get; set; }  

        // This allows keeping track of who last modified the entity.
        public String ModifiedById { get; set; } 

        // This allows keeping track of who created the entity. Once 
        // set, this should never modified.
        public String CreatedById { get; set; } 

        // This allows keeping track when the entitiy was created. Once 
        // set, this should never modified.
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow; 

        // This allows keeping track when the entitiy was last modified.
        public DateTime ModifiedDate { get; set; } = DateTime.UtcNow; 
    }
}
