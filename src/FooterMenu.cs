// Indexes of the currencies a screen's footer lists (GeneralFooter.showCurrency).
public class FooterMenu {
	public class FooterCur {
		public const int M_HONOR = 0;
	}
}
