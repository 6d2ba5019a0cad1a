namespace AndroidNewsApp
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}

		public partial class Attribute
		{
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int backdrop = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int hash = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int Icon = 2130837506;

			// aapt resource value: 0x7f020003
			public const int search = 2130837507;

			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f070009
			public const int btnHash = 2131034121;
			
			// aapt resource value: 0x7f070002
			public const int btnSearch = 2131034114;
			
			// aapt resource value: 0x7f070004
			public const int listView = 2131034116;
			
			// aapt resource value: 0x7f070000
			public const int progBar = 2131034112;
			
			// aapt resource value: 0x7f070003
			public const int txtSearch = 2131034115;
			
			// aapt resource value: 0x7f070007
			public const int txtStoryDate = 2131034119;
			
			// aapt resource value: 0x7f070006
			public const int txtStoryDescription = 2131034118;
			
			// aapt resource value: 0x7f070008
			public const int txtStorySource = 2131034120;

			// aapt resource value: 0x7f070005
			public const int txtStoryTitle = 2131034117;

			// aapt resource value: 0x7f070001
			public const int txtTitle = 2131034113;
			
			// aapt resource value: 0x7f07000a
			public const int webView = 2131034122;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int SearchPage = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int SearchPageListItemLayout = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int StoryPage = 2130903042;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040002
			public const int APP_TITLE = 2130968578;
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040003
			public const int STORY_TITLE = 2130968579;
			
			// aapt resource value: 0x7f040000
			public const int search_button = 2130968576;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
