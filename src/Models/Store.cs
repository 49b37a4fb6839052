/*
 * Carries one store listing read from a JSON object: the constructor copies the name, store link,
 * icon link and code as strings, and the getters only return them, with no setters, so a Store
 * does not change once built.
 */
using UnityEngine;

namespace Models {
    [System.Serializable]
    public class Store {

        private string name;
        private string storeUrl;
        private string iconUrl;
        private string code;

        public Store(JSONObject jsonObject){
            name = jsonObject.GetField("name").str;
            storeUrl = jsonObject.GetField("store_url").str;
            code = jsonObject.GetField("code").str;
            iconUrl = jsonObject.GetField("icon_url").str;
        }

        public string GetName(){
            return name;
        }

        public string GetStoreUrl(){
            return storeUrl;
        }

        public string GetIconUrl(){
            return iconUrl;
        }

        public string GetCode(){
            return code;
        }


    }

}
