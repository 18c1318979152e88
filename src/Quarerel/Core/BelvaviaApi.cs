/*
 * A thin REST layer over RestSharp for the exhibition API: a generic Execute for typed requests,
 * and SetCode for posting a quest code. The static constructor creates SessionEvents and calls
 * StatApi.Init the first time the class is used.
 */
using System;
using RestSharp;
using Quarerel.Core.Data;

namespace Quarerel.Core {
	public static class BelvaviaApi {
		private const string BaseUrl = "http://api.expo.example/";

        public static ApiEvents SessionEvents;

	    static BelvaviaApi() {
            SessionEvents = new ApiEvents();
            StatApi.Init();
	    }
		
		/// <summary>
		/// Each call builds a new client with a 5-second timeout. On a transport error it logs the
		/// exception and throws ApplicationException only when error is true; otherwise it returns
		/// response.Data, which can be the default value.
		/// </summary>
		public static T Execute<T>( RestRequest request, bool error = false ) where T : new() {
			var client = new RestClient ();
			client.BaseUrl = new Uri(BaseUrl);
			request.Timeout = 5000;

            RestSharp.IRestResponse<T> response = client.Execute<T>(request);

			if( response.ErrorException != null ) {
				Console.WriteLine( response.ErrorException );

				if( error ) {
					string message = "Error retrieving response.  Check inner details for more info.";
					throw new ApplicationException( message, response.ErrorException );
				}
			}
			return response.Data;
		}

        /// <summary>
        /// Reads the device uuid and info from DataManager.MainInfo, so DataManager.Init must have
        /// run first. The timestamp is taken in UTC, and the reply is only written to the console.
        /// </summary>
        public static void SetCode(int questId, string Code)
        {
            var client = new RestClient { BaseUrl = new Uri(BaseUrl) };
            var request = new RestRequest(Method.POST) { Resource = "/quest/set" };
            request.AddParameter("uuid", DataManager.MainInfo.Uuid);
            request.AddParameter("info", DataManager.MainInfo.Info);
            request.AddParameter("quest_id", questId);
            request.AddParameter("code", Code);
            request.AddParameter("timestamp", Helper.DateTimeToTimestamp(DateTime.UtcNow));
            request.Timeout = 5000;
            var response = client.Execute<StatResponse>(request);

            Console.WriteLine(response);
        }
	}
}
