namespace Util { }
