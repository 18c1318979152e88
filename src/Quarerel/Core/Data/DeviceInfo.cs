/*
 * Keeps the single record that describes this device in the local SQLite store, along with the
 * code generated for each quest. Check loads or creates that record by Uuid. The codes live in
 * memory as Codes and reach the table only as the JSON string SerialazeCodes, which Save rewrites
 * before every write and Check reads back. CodeGenerate, SetNotificationDate and
 * GetLastNotificationDate work on DataManager.MainInfo rather than on an instance, so it must be
 * set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RestSharp;

namespace Quarerel.Core.Data
{
	[Table("device_main_info")]
	public class DeviceInfo : Table
    {
		public DeviceInfo ()
        {
        }

		/// <summary>
		/// Unique makes SQLite-net create a unique index on this column, which allows one row per
		/// device id.
		/// </summary>
		[Unique]
		public String Uuid { get; set; }
		public String Info { get; set; }
		public DateTime CheckTime { get; set; }
        public DateTime? LastGlobalNotification { get; set; }

		/// <summary>
		/// Static and ignored, so it is not a column; Check sets it for the current run.
		/// </summary>
		[Ignore]
		public static bool FirstStart { get; set; }

		/// <summary>
		/// JSON copy of Codes, the only form in which the codes are stored.
		/// </summary>
		public string SerialazeCodes { get; set; }

		[Ignore]
		public List<CodeObject> Codes { get; set; }

		public static DeviceInfo Check(string uuid, string info){
			// using var disposes the connection when Check returns.
			using var connection = DataManager.Manager.Connect;
			// Creates the table on a fresh database so that the lookup below has something to
			// query.
			connection.CreateTable<DeviceInfo> ();
			FirstStart = false;
			// проверяем наличие локальной директории i.e. инфы о устройстве
			var parentTable = connection.Table<DeviceInfo> ().Where (p=>p.Uuid == uuid);
			DeviceInfo currentDevice = null;
			if(parentTable.Count()>0)
				currentDevice = parentTable.First();
			if (currentDevice == null) {
				// No stored row means this is the first start; the new record is saved at once
				// with an empty code list.
				FirstStart = true;
				currentDevice = new DeviceInfo () { Uuid = uuid, Info = info, Codes=new List<CodeObject>()};
				currentDevice.Save ();
			} else {
				// The stored JSON is wrapped in MyResponse so that RestSharp's JsonDeserializer
				// can turn it back into the code list.
				var r = new MyResponse(currentDevice.SerialazeCodes);
				currentDevice.Codes = new RestSharp.Serialization.Json.JsonDeserializer().Deserialize<List<CodeObject>>(r);
			}

            return currentDevice;
        }

		public override void Save(){
			// Codes is ignored by the table mapping, so it is serialized into SerialazeCodes
			// before the base save writes the row.
			this.SerialazeCodes = new RestSharp.Serialization.Json.JsonSerializer().Serialize (this.Codes);
			base.Save ();
		}

		public void SetNotificationDate(DateTime time){
			// Both MainInfo and this instance get the date, but only this instance is saved.
			DataManager.MainInfo.LastGlobalNotification = time;
			this.LastGlobalNotification = time;
			Save ();
		}

		public static string CodeGenerate(int QuestId){
			string code = null;
			// The loop has no break, so if several entries share a QuestId the last one wins.
			foreach (var item in DataManager.MainInfo.Codes) {
				if (item.QuestId == QuestId)
					code = item.Code;
			}
			// A code is generated only when the quest has none; it is stored locally and passed to
			// BelvaviaApi.SetCode, and later calls for that quest return it unchanged.
			if (code == null) {
				code = generate ();
				DataManager.MainInfo.Codes.Add (new CodeObject () { QuestId = QuestId, Code = code });
				DataManager.MainInfo.Save ();
				BelvaviaApi.SetCode (QuestId, code);
			}
			return code;

		}

		private static String generate(){
			string[] first = {
				"радикальный","унылый","завистливый","одинокий","космический","забывчивый","обнаглевший","рассеянный","астеничный","мускулистый","оголодавший","генно-модифицированный","волосатый","чихающий","перепончатокрылый","озадаченный","растерянный","приунывший","независимый","потерявший голову","непокорный","рассчетливый","застенчивый","заносчивый","горделивый","авторитарный","алчный","амбициозный","аморальный","апатичный","бдительный","безрассудный","бездарный","беспощадный","беспринципный","бесстыдный","бестактный","бестолковый","бесстрастный","бесхарактерный","бесцеремонный","благочестивый","брутальный","буйный","вдумчивый","ветреный","вздорный","внушаемый","дальновидный","реактивный","двуличный","деловитый","депрессивный","дерзкий","душевный","ехидный","злорадствующий","импульсивный","интеллигентный","инфантильный","истеричный","мимикрирующий","роторный","винтовой","осуждающий","рациональный","осмелевший","занудный","Бетельгейзианский","клонированный","коварный","кокетливый","профессионально непригодный","меланхоличный","меркантильный","мнительный","нарциссический","неадекватный","упоротый","невротический","клейкий","водонепроницаемый","бледно-синий","зашедший в тупик","гендерно не определившийся","либералистичный","обидчивый","пафосный","благоразумный","жужжащщий","плаксивый","поверхностный","истероидный","презрительный","излучающий уверенность","пунктуальный","владеющий английским","соскучившийся","мало зарабатывающий","заставший СССР","бесперспективный","олдфажный","поедающий хурму","проигравший штаны","пьезоэлектронный","любящий Мандельштама","собирающий бутылки","работящий","постящий в Твиттер","делающий селфи","инвазивный","развязный","респектабельный","самовлюбленный","самонадеянный","сварливый","сентиментальный","склочный","спесивый","стервозный","строптивый","суеверный","суетливый","темпераментный","тщеславный","уступчивый","фамильярный","фанатичный","флегматичный","харизматичный","хвастливый","стрессоустойчивый","хладнокровный","хозяйственный","внезапный","циничный","экстравагантный","эпатажный","эрудированный","высокочастотный"
			};
			string[] second =  {
				"кролик","ленивец","ежик","лис","лемур","заяц","динозавр","кот","дикобраз","енот","мангуст","фенек","осел","конь","скунс","волк","питон","ужик","бронтозавр","верблюд","олень","страус","пингвин","пеликан","баклан","гусь","глухарь","филин","голубь","какаду","попугай","голубец","носорог","бегемот","жираф","дрозд","песец","бурундук","суслик","сурок","бобр","тушканчик","крот","хомячок","нетопырь","вампир","зомби","кракозябр","кабанчик","птеродактиль","шмель","медведь","хорек","барсук","морской котик","тюлень","морж","лось","бизон","баран","петух","дельфин","кашалот","кит","павиан","зайцебык","единорог","манул","крокодил","аллигатор","геккон","дракон","черепах","василиск","грифон","яйцезуб","удав","хамелеон","аист","выпь","буревестник","воробей","стриж","ворон","жаворонок","морской конек","скат","сверчок","клоп","стрекозел","махаон","червячок","зяблик","снегирь","колорадский жук","майский жук","мотылек","кентавр","дендроид","антропоморфный дендромутант","дятел","журавль","козодой","рябчик","удод","бекас","коршун","орел","стервятник","кузнечик","гриф","ястреб","налим","фламинго","лебедь","коала","белый медведь","орк","долгоносик","трилобит","археоптерикс","муравей","жук-навозник","рак-отшельник","таракан","слоник","сурикат","кенгуру","овцебык","сумчатый волк","шакал","лев","ягуар","леопард","сфинкс","енот-полоскун","утконос","зубр"
			};
			// Picks one entry from first and one from second independently and joins them with a
			// space; Next's upper bound is exclusive, so every entry can be chosen.
			Random k = new Random ();
			return String.Format ("{0} {1}", first[k.Next(0,first.Length)], second[k.Next(0, second.Length)]);

		}

		public static DateTime? GetLastNotificationDate(){
			return DataManager.MainInfo.LastGlobalNotification;
		}
    }
}
