/*
 * Book model with price, category, author, a list of platform names and an associated User;
 * Platforms starts as null.
 */
using System;
using System.Collections.Generic;


namespace Belvevel.Models
{
    public class Book : BaseModel
    {
        public String BookName { get; set; }

        public Decimal Price { get; set; }

        public String Category { get; set; }

        public String Author { get; set; }

        public List<String> Platforms { get; set; }

        public User User { get; set; }
    }
}
