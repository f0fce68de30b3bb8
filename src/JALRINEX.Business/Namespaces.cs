namespace JALRINEX.Business { public class ZzPlaceholder { } }
