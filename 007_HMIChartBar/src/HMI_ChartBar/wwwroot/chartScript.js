// renderChart(chartJson, canvasId): draws the Chart.js chart that Tile_ChartBar describes on its
// canvas, created the first time and updated with the new data and options after. Null members
// of the description are left out.
window.renderChart = function (chartJson, canvasId) {
    const canvas = document.getElementById(canvasId);
    if (!canvas || typeof Chart === 'undefined') {
        return "";
    }
    const config = JSON.parse(chartJson, (key, value) => value === null ? undefined : value);
    const chart = Chart.getChart(canvas);
    if (chart) {
        chart.data = config.data;
        chart.options = config.options;
        chart.update('none');
    } else {
        new Chart(canvas, config);
    }
    return "";
};
