public static class NGUIPlaceholder { }
