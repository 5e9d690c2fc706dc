/*
 * Extends the base material model with three more required double values and a constructor that
 * fills every inherited and added property except Id with a fixed default set. Each added setter
 * stores its field and then raises PropertyChanged through the base class's OnPropertyChanged.
 */
using Ixritra.Client.Global.Enumerations;
using System.ComponentModel.DataAnnotations;

namespace Ixritra.Client.Global.Models
{
    public class Material : MaterialV1
    {
        private double _sigmab;
        private double _sigmaHp1;
        private double _sigmaHp2;

        /// <summary>
        /// Defaults go through the property setters, so each one calls OnPropertyChanged; no
        /// handler can be subscribed yet, so the null-conditional invoke does nothing. Id is left
        /// at 0.
        /// </summary>
        public Material()
        {
            Name = "40Cr";
            HeatTreatment = "淬火";
            SigmaHlim = 1150;
            SigmaFlim = 360;
            SigmaS = 785;
            Sigma02 = 980;
            PoissonsRatio = 0.3;
            ElasticModulus = 206000;
            Density = 7.8;
            Znt = ZntOptions.Second;
            Zx = ZxOptions.Third;
            Ynt = YntOptions.Second;
            Ya = YaOptions.Sixth;
            YDeltaRelT = YDeltaRelTOptions.Third;
            Yx = YxOptions.Second;
            YRrelT = YRrelTOptions.First;
            Sigmab = 785;
            SigmaHp1 = 135;
            SigmaHp2 = 12;
        }
        [Required]
        public double Sigmab
        {
            get => _sigmab;
            set
            {
                _sigmab = value;
                // CallerMemberName fills in "Sigmab" here, so the base event reports this
                // property's name.
                OnPropertyChanged();
            }
        }

        [Required]
        public double SigmaHp1
        {
            get => _sigmaHp1;
            set
            {
                _sigmaHp1 = value;
                OnPropertyChanged();
            }
        }

        [Required]
        public double SigmaHp2
        {
            get => _sigmaHp2;
            set
            {
                _sigmaHp2 = value;
                OnPropertyChanged();
            }
        }
    }
}
