/*
 * Request event for a user's pets. SetData puts the uid into SendData, and Data maps RecvData onto
 * a UserPets holding the uid and a list of PetData.
 */
using System.Collections.Generic;
using SgJson;

namespace WoePet
{
    public class GetUserPetsEvent : NSSnsEvent
    {
        private const string api_name = "api.getuserpets";
        
        public GetUserPetsEvent()
        {
            
        }

        public void SetData( string uid)
        {
            SendData.Add( "uid" , uid );
        }

        public UserPets Data{
            get{
                // Each read calls the reflector on RecvData again.
                return JsonDataReflector.Instance.getCustomObjectFromJsonData<UserPets>(RecvData);
            }
        }
        
    }

    public class UserPets
    {
        public string uid = string.Empty;
        public List<PetData> pets;
    }
}
