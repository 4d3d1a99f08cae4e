/*
 * Pet record with owner and pet codes, level, place and selection mode; Cnf looks up the
 * Conf.PetConf for pet_code on first read and keeps it.
 */
using SgJson;

namespace WoePet
{
    public class PetData
    {
        private Conf.PetConf mCfg;

        public string uid = string.Empty;           // user c_id
        public string pet_code = string.Empty;      // c_id
        public CryptoIntVar level = 0;
        public string place = string.Empty;
        public string sel_mode = string.Empty;

        public Conf.PetConf Cnf
        {
            get
            {
                // A null lookup is not kept, so the next read tries again.
                if( mCfg == null )
                {
                    mCfg = Conf.BaseConf<Conf.PetConfManager>.Instance.GetConf( pet_code );
                }
                return mCfg;
            }
        }
    }
}
