using System;

namespace PSTConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		private void TidyUpPath(ref string path)
		{
			try
			{
				bool flag = path.IndexOf(StringTable.Get(39726), 0, StringComparison.OrdinalIgnoreCase) < 0 && path.IndexOf(StringTable.Get(39747), 0, StringComparison.OrdinalIgnoreCase) < 0;
				if (!flag)
				{
					flag = path.IndexOf(StringTable.Get(39758), 0) < 0;
					if (!flag)
					{
						path = path.Replace(StringTable.Get(39761), "");
						path = path.Replace(StringTable.Get(39774), StringTable.Get(39787));
						path = path.Replace(StringTable.Get(39790), StringTable.Get(39803));
						path = path.Replace(StringTable.Get(39806), StringTable.Get(39819));
						path = path.Replace(StringTable.Get(39822), StringTable.Get(39835));
						path = path.Replace(StringTable.Get(39838), StringTable.Get(39851));
						path = path.Replace(StringTable.Get(39854), StringTable.Get(39867));
						path = path.Replace(StringTable.Get(39870), StringTable.Get(39883));
						path = path.Replace(StringTable.Get(39886), StringTable.Get(39899));
						path = path.Replace(StringTable.Get(39902), StringTable.Get(39915));
						path = path.Replace(StringTable.Get(39918), StringTable.Get(39931));
						path = path.Replace(StringTable.Get(39934), StringTable.Get(39947));
						path = path.Replace(StringTable.Get(39950), StringTable.Get(39963));
						path = path.Replace(StringTable.Get(39966), "");
						path = path.Replace(StringTable.Get(39979), StringTable.Get(39992));
						path = path.Replace(StringTable.Get(39995), StringTable.Get(40008));
						path = path.Replace(StringTable.Get(40011), StringTable.Get(40024));
						path = path.Replace(StringTable.Get(40027), StringTable.Get(40040));
						path = path.Replace(StringTable.Get(40043), StringTable.Get(40056));
						path = path.Replace(StringTable.Get(40059), StringTable.Get(40072));
						path = path.Replace(StringTable.Get(40075), StringTable.Get(40088));
						path = path.Replace(StringTable.Get(40091), StringTable.Get(40104));
						path = path.Replace(StringTable.Get(40107), StringTable.Get(40120));
						path = path.Replace(StringTable.Get(40123), StringTable.Get(40136));
						path = path.Replace(StringTable.Get(40139), StringTable.Get(40152));
						path = path.Replace(StringTable.Get(40155), StringTable.Get(40168));
						path = path.Replace(StringTable.Get(40171), StringTable.Get(40184));
						path = path.Replace(StringTable.Get(40187), StringTable.Get(40200));
						path = path.Replace(StringTable.Get(40203), StringTable.Get(40216));
						path = path.Replace(StringTable.Get(40219), StringTable.Get(40232));
						path = path.Replace(StringTable.Get(40235), StringTable.Get(40248));
						path = path.Replace(StringTable.Get(40251), StringTable.Get(40264));
						path = path.Replace(StringTable.Get(40267), StringTable.Get(40280));
						path = path.Replace(StringTable.Get(40283), StringTable.Get(40296));
						path = path.Replace(StringTable.Get(40299), StringTable.Get(40312));
						path = path.Replace(StringTable.Get(40315), StringTable.Get(40328));
						path = path.Replace(StringTable.Get(40331), StringTable.Get(40344));
						path = path.Replace(StringTable.Get(40347), StringTable.Get(40360));
						path = path.Replace(StringTable.Get(40363), StringTable.Get(40376));
						path = path.Replace(StringTable.Get(40379), StringTable.Get(40392));
						path = path.Replace(StringTable.Get(40395), StringTable.Get(40408));
						path = path.Replace(StringTable.Get(40411), StringTable.Get(40424));
						path = path.Replace(StringTable.Get(40427), StringTable.Get(40440));
						path = path.Replace(StringTable.Get(40443), StringTable.Get(40456));
						path = path.Replace(StringTable.Get(40459), StringTable.Get(40472));
						path = path.Replace(StringTable.Get(40475), StringTable.Get(40488));
						path = path.Replace(StringTable.Get(40491), StringTable.Get(40504));
						path = path.Replace(StringTable.Get(40507), StringTable.Get(40520));
						path = path.Replace(StringTable.Get(40523), StringTable.Get(40536));
						path = path.Replace(StringTable.Get(40539), StringTable.Get(40552));
						path = path.Replace(StringTable.Get(40555), StringTable.Get(40568));
						path = path.Replace(StringTable.Get(40571), StringTable.Get(40584));
						path = path.Replace(StringTable.Get(40587), StringTable.Get(40600));
						path = path.Replace(StringTable.Get(40603), StringTable.Get(40616));
						path = path.Replace(StringTable.Get(40619), StringTable.Get(40632));
						path = path.Replace(StringTable.Get(40635), "");
						path = path.Replace(StringTable.Get(40648), StringTable.Get(40661));
						path = path.Replace(StringTable.Get(40664), StringTable.Get(40677));
						path = path.Replace(StringTable.Get(40680), StringTable.Get(40693));
						path = path.Replace(StringTable.Get(40696), StringTable.Get(40709));
						path = path.Replace(StringTable.Get(40712), StringTable.Get(40725));
						path = path.Replace(StringTable.Get(40728), StringTable.Get(40741));
						path = path.Replace(StringTable.Get(40744), StringTable.Get(40757));
						path = path.Replace(StringTable.Get(40760), StringTable.Get(40773));
						path = path.Replace(StringTable.Get(40776), StringTable.Get(40789));
						path = path.Replace(StringTable.Get(40792), StringTable.Get(40805));
						path = path.Replace(StringTable.Get(40808), StringTable.Get(40821));
						path = path.Replace(StringTable.Get(40824), StringTable.Get(40837));
						path = path.Replace(StringTable.Get(40840), StringTable.Get(40853));
						path = path.Replace(StringTable.Get(40856), StringTable.Get(40869));
						path = path.Replace(StringTable.Get(40872), StringTable.Get(40885));
						path = path.Replace(StringTable.Get(40888), StringTable.Get(40901));
						path = path.Replace(StringTable.Get(40904), StringTable.Get(40917));
						path = path.Replace(StringTable.Get(40920), StringTable.Get(40933));
						path = path.Replace(StringTable.Get(40936), StringTable.Get(40949));
						path = path.Replace(StringTable.Get(40952), StringTable.Get(40965));
						path = path.Replace(StringTable.Get(40968), StringTable.Get(40981));
						path = path.Replace(StringTable.Get(40984), StringTable.Get(40997));
						path = path.Replace(StringTable.Get(41000), StringTable.Get(41013));
						path = path.Replace(StringTable.Get(41016), StringTable.Get(41029));
						path = path.Replace(StringTable.Get(41032), StringTable.Get(41045));
						path = path.Replace(StringTable.Get(41048), StringTable.Get(41061));
						path = path.Replace(StringTable.Get(41064), StringTable.Get(41077));
						path = path.Replace(StringTable.Get(41080), StringTable.Get(41093));
						path = path.Replace(StringTable.Get(41096), StringTable.Get(41109));
						path = path.Replace(StringTable.Get(41112), StringTable.Get(41125));
						path = path.Replace(StringTable.Get(41128), StringTable.Get(41141));
						path = path.Replace(StringTable.Get(41144), StringTable.Get(41157));
						path = path.Replace(StringTable.Get(41160), StringTable.Get(41173));
						path = path.Replace(StringTable.Get(41176), StringTable.Get(41189));
						path = path.Replace(StringTable.Get(41192), StringTable.Get(41205));
						path = path.Replace(StringTable.Get(41208), StringTable.Get(41221));
						path = path.Replace(StringTable.Get(41224), StringTable.Get(41237));
						path = path.Replace(StringTable.Get(41240), StringTable.Get(41253));
						path = path.Replace(StringTable.Get(41256), StringTable.Get(41269));
						path = path.Replace(StringTable.Get(41272), StringTable.Get(41285));
						path = path.Replace(StringTable.Get(41288), StringTable.Get(41307));
						path = path.Replace(StringTable.Get(41310), "");
						path = path.Replace(StringTable.Get(41329), "");
						path = path.Replace(StringTable.Get(9732), StringTable.Get(2547));
					}
				}
				else
				{
					flag = path.IndexOf(StringTable.Get(35232), 0) <= 0;
					if (!flag)
					{
						path = path.Replace(StringTable.Get(41332), StringTable.Get(41329));
						path = path.Replace(StringTable.Get(41343), StringTable.Get(40552));
						path = path.Replace(StringTable.Get(41354), StringTable.Get(40568));
						path = path.Replace(StringTable.Get(41365), StringTable.Get(40584));
						path = path.Replace(StringTable.Get(41376), StringTable.Get(40600));
						path = path.Replace(StringTable.Get(41387), StringTable.Get(40616));
						path = path.Replace(StringTable.Get(41398), StringTable.Get(40632));
						path = path.Replace(StringTable.Get(41409), StringTable.Get(40661));
						path = path.Replace(StringTable.Get(41420), StringTable.Get(40677));
						path = path.Replace(StringTable.Get(41431), StringTable.Get(40693));
						path = path.Replace(StringTable.Get(41442), StringTable.Get(40709));
						path = path.Replace(StringTable.Get(41453), StringTable.Get(40725));
						path = path.Replace(StringTable.Get(41464), "");
						path = path.Replace(StringTable.Get(41475), StringTable.Get(40789));
						path = path.Replace(StringTable.Get(41486), StringTable.Get(40805));
						path = path.Replace(StringTable.Get(41497), StringTable.Get(40821));
						path = path.Replace(StringTable.Get(41508), StringTable.Get(40837));
						path = path.Replace(StringTable.Get(41519), StringTable.Get(40853));
						path = path.Replace(StringTable.Get(41530), StringTable.Get(40869));
						path = path.Replace(StringTable.Get(41541), "");
						path = path.Replace(StringTable.Get(41552), StringTable.Get(40901));
						path = path.Replace(StringTable.Get(41563), StringTable.Get(40917));
						path = path.Replace(StringTable.Get(41574), StringTable.Get(40424));
						path = path.Replace(StringTable.Get(41585), StringTable.Get(40933));
						path = path.Replace(StringTable.Get(41596), StringTable.Get(40949));
						path = path.Replace(StringTable.Get(41607), StringTable.Get(40965));
						path = path.Replace(StringTable.Get(41618), StringTable.Get(40981));
						path = path.Replace(StringTable.Get(41629), StringTable.Get(40997));
						path = path.Replace(StringTable.Get(41640), StringTable.Get(41013));
						path = path.Replace(StringTable.Get(41651), StringTable.Get(41029));
						path = path.Replace(StringTable.Get(41662), StringTable.Get(41329));
						path = path.Replace(StringTable.Get(41673), StringTable.Get(41061));
						path = path.Replace(StringTable.Get(41684), StringTable.Get(41077));
						path = path.Replace(StringTable.Get(41695), StringTable.Get(41093));
						path = path.Replace(StringTable.Get(41706), StringTable.Get(41109));
						path = path.Replace(StringTable.Get(41717), StringTable.Get(41125));
						path = path.Replace(StringTable.Get(41728), StringTable.Get(41141));
						path = path.Replace(StringTable.Get(41739), "");
						path = path.Replace(StringTable.Get(41750), StringTable.Get(41173));
						path = path.Replace(StringTable.Get(41761), StringTable.Get(41189));
						path = path.Replace(StringTable.Get(41772), StringTable.Get(41205));
						path = path.Replace(StringTable.Get(41783), StringTable.Get(41221));
						path = path.Replace(StringTable.Get(41794), StringTable.Get(41237));
						path = path.Replace(StringTable.Get(41805), StringTable.Get(41285));
						path = path.Replace(StringTable.Get(41816), "");
						path = path.Replace(StringTable.Get(41827), "");
						path = path.Replace(StringTable.Get(41838), "");
						path = path.Replace(StringTable.Get(41849), "");
						path = path.Replace(StringTable.Get(41860), "");
						path = path.Replace(StringTable.Get(41871), "");
						path = path.Replace(StringTable.Get(41882), "");
						path = path.Replace(StringTable.Get(41893), StringTable.Get(39931));
						path = path.Replace(StringTable.Get(41904), "");
						path = path.Replace(StringTable.Get(41915), "");
						path = path.Replace(StringTable.Get(41926), StringTable.Get(14999));
						path = path.Replace(StringTable.Get(41937), "");
						path = path.Replace(StringTable.Get(41948), "");
						path = path.Replace(StringTable.Get(41959), "");
						path = path.Replace(StringTable.Get(41970), "");
						path = path.Replace(StringTable.Get(41981), "");
						path = path.Replace(StringTable.Get(41992), "");
						path = path.Replace(StringTable.Get(42003), "");
						path = path.Replace(StringTable.Get(42014), "");
						path = path.Replace(StringTable.Get(42025), "");
						path = path.Replace(StringTable.Get(42036), StringTable.Get(40184));
						path = path.Replace(StringTable.Get(42047), "");
						path = path.Replace(StringTable.Get(42058), "");
						path = path.Replace(StringTable.Get(42069), "");
						path = path.Replace(StringTable.Get(42080), StringTable.Get(42091));
						path = path.Replace(StringTable.Get(42094), StringTable.Get(8256));
						path = path.Replace(StringTable.Get(42105), StringTable.Get(42116));
						path = path.Replace(StringTable.Get(42119), StringTable.Get(42130));
						path = path.Replace(StringTable.Get(42133), StringTable.Get(9732));
						path = path.Replace(StringTable.Get(42144), StringTable.Get(42155));
						path = path.Replace(StringTable.Get(42160), StringTable.Get(42171));
						path = path.Replace(StringTable.Get(42174), StringTable.Get(30183));
						path = path.Replace(StringTable.Get(42185), StringTable.Get(42196));
						path = path.Replace(StringTable.Get(42199), StringTable.Get(42210));
						path = path.Replace(StringTable.Get(42213), StringTable.Get(42224));
						path = path.Replace(StringTable.Get(42227), StringTable.Get(35232));
						path = path.Replace(StringTable.Get(42238), StringTable.Get(37588));
						path = path.Replace(StringTable.Get(42249), StringTable.Get(30189));
						path = path.Replace(StringTable.Get(42260), StringTable.Get(35332));
						path = path.Replace(StringTable.Get(42271), StringTable.Get(39758));
						path = path.Replace(StringTable.Get(42282), StringTable.Get(35179));
						path = path.Replace(StringTable.Get(42293), StringTable.Get(42304));
						path = path.Replace(StringTable.Get(42307), StringTable.Get(42318));
						path = path.Replace(StringTable.Get(42321), StringTable.Get(42332));
						path = path.Replace(StringTable.Get(42335), "");
						path = path.Replace(StringTable.Get(42346), StringTable.Get(42357));
						path = path.Replace(StringTable.Get(42360), StringTable.Get(42371));
						path = path.Replace(StringTable.Get(42374), StringTable.Get(40296));
						path = path.Replace(StringTable.Get(42385), StringTable.Get(42396));
						path = path.Replace(StringTable.Get(42399), StringTable.Get(42410));
						path = path.Replace(StringTable.Get(42413), StringTable.Get(42424));
						path = path.Replace(StringTable.Get(42427), StringTable.Get(42438));
						path = path.Replace(StringTable.Get(42441), StringTable.Get(42452));
						path = path.Replace(StringTable.Get(42455), StringTable.Get(40488));
						path = path.Replace(StringTable.Get(41629), StringTable.Get(40997));
						path = path.Replace(StringTable.Get(42466), StringTable.Get(42477));
						path = path.Replace(StringTable.Get(42480), StringTable.Get(42491));
						path = path.Replace(StringTable.Get(42494), StringTable.Get(42505));
						path = path.Replace(StringTable.Get(42508), StringTable.Get(42519));
						path = path.Replace(StringTable.Get(42522), StringTable.Get(42533));
						path = path.Replace(StringTable.Get(42536), StringTable.Get(42547));
						path = path.Replace(StringTable.Get(42550), StringTable.Get(42561));
						path = path.Replace(StringTable.Get(42564), StringTable.Get(42575));
						path = path.Replace(StringTable.Get(42578), StringTable.Get(42589));
						path = path.Replace(StringTable.Get(42592), StringTable.Get(42603));
						path = path.Replace(StringTable.Get(42606), StringTable.Get(40741));
						path = path.Replace(StringTable.Get(42617), StringTable.Get(42628));
						path = path.Replace(StringTable.Get(42346), StringTable.Get(42357));
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
