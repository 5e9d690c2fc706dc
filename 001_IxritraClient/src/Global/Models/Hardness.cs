/*
 * Holds one record of hardness readings; each scale value is a nullable double, so a scale with no
 * reading stays null rather than zero, and an integer Id identifies the record.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixritra.Client.Global.Models {

    [Obfuscation(Exclude=true)]
    public class Hardness {

        /// <summary>
        /// Each reading is a plain auto-property with no range check, so any value is stored as
        /// given.
        /// </summary>
        public double? HB {
            get;
            set;
        }
        public double? HR15N {
            get;
            set;
        }
        public double? HR30N {
            get;
            set;
        }
        public double? HR45N {
            get;
            set;
        }
        public double? HRA
        {
            get;
            set;
        }
        public double? HRB
        {
            get;
            set;
        }
        public double? HRC
        {
            get;
            set;
        }
        public double? HRD {
            get;
            set;
        }
        public double? HS
        {
            get;
            set;
        }
        public double? HV
        {
            get;
            set;
        }

        /// <summary>
        /// Required marks Id for data-annotation validators; unlike the readings, it is a
        /// non-nullable int.
        /// </summary>
        [Required]
        public int Id { get; set; }
    }
}
