// Tile_ChartLine draws through Tile_ChartBar, so its renderChart is the one in
// _content/HMI_ChartBar/chartScript.js; nothing more is needed for line charts.
